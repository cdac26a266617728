/*
 * Holds the current scan session in static members shared app-wide: the scan mode and what a scan
 * produced. ScanningPerson, ScanningLocation and HasLocation are computed from those fields on
 * each read, and Reset returns every field to its initial value, with Location as the mode.
 */
using DORLALIA.Helpers.Enums;
using System;

namespace DORLALIA.Helpers.AppStates
{
    public class ScanState
    {
        public static bool ScanningPerson => CurrentScanMode == ScanMode.Person;
        public static bool ScanningLocation => CurrentScanMode == ScanMode.Location;
        public static ScanMode CurrentScanMode = ScanMode.Location;
        public static string ScannedDomain = string.Empty;
        public static string ScannedFullURL = string.Empty;
        public static Guid ScannedLocationID = Guid.Empty;

        public static string ScannedClientCode = string.Empty;

        public static bool HasLocation => ScannedLocationID != Guid.Empty;

        public static void Reset()
        {
            CurrentScanMode = ScanMode.Location;
            ScannedDomain = string.Empty;
            ScannedFullURL = string.Empty;
            ScannedLocationID = Guid.Empty;
            ScannedClientCode = string.Empty;
        }
    }
}
