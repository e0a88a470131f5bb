/*
 * Parses a Gregorian date from the first argument and prints its Hijri date, month name and year,
 * then converts the second argument from Hijri to Gregorian.
 */
#:project src/DateUtilities.csproj
using System;
using System.Globalization;
using DALTATO.DateUtilities;

// Usage: dotnet run example.cs <yyyy-MM-dd> <Hijri yyyy/M/d>
var date = DateTime.ParseExact(args[0], "yyyy-MM-dd", CultureInfo.InvariantCulture);
Console.WriteLine($"Hijri date:       {DateTimeUtilities.ConvertDateToHijri(date)}");
Console.WriteLine($"Hijri month:      {DateTimeUtilities.ConvertDateToHijriMonth(date)}");
Console.WriteLine($"Hijri year:       {DateTimeUtilities.ConvertYearToHijri(date)}");
// The Hijri argument is passed on as raw text, in year/month/day order.
Console.WriteLine($"{args[1]} as Gregorian: {DateTimeUtilities.ConvertDateToGregorianJs(args[1])}");
