/*
 * Holds a location's settings and derives latitude and longitude from the Coordinates text on each
 * read. The parameterless constructor fills defaults for an ordinary location. The string
 * constructor builds a placeholder for offline scans, flagged by IsOfflineLocation, which
 * System.Text.Json leaves out of its output.
 */
using System.Text.Json.Serialization;

namespace DORLALIA.Models.Location;

public class LocationModel
{
  public Guid? LocationID { get; set; }
  public string LocationName { get; set; }
  public int LocationTypeID { get; set; }
  /// <summary>
  /// Expected as two numbers separated by one space, longitude first: "-80.1 25.7" gives Longitude
  /// -80.1 and Latitude 25.7.
  /// </summary>
  public string Coordinates { get; set; }
  public double Latitude
  {
    get
    {
      if (!string.IsNullOrWhiteSpace(Coordinates))
      {
        string[] parts = Coordinates.Split(' ');
        // Any other part count, such as a doubled space giving three parts, and any unparsable
        // number both yield 0; parsing uses the current culture's number format.
        if (parts.Length == 2)
        {
          if (double.TryParse(parts[1], out double result))
          {
            return result;
          }
        }
      }
      return 0;
    }
  }

  public double Longitude
  {
    get
    {
      if (!string.IsNullOrWhiteSpace(Coordinates))
      {
        string[] parts = Coordinates.Split(' ');
        if (parts.Length == 2)
        {
          if (double.TryParse(parts[0], out double result))
          {
            return result;
          }
        }
      }
      return 0;
    }
  }
  public bool IsMobile { get; set; }
  public bool IsActive { get; set; }
  public string LocationType { get; set; }
  public string? NFCID { get; set; }
  public bool VerifyLocation { get; set; }
  public bool VerifyNFC { get; set; }
  public bool FacilityCheckout { get; set; }
  public DateTime? ExpireDate { get; set; }
  public double GPSFenceFeet { get; set; }
  public bool EnforceGPSFence { get; set; }
  public bool OnSite { get; set; }
  public Guid? ParentID { get; set; }
  public string ParentLocation { get; set; }
  public Guid? SyncID { get; set; }
  public bool LockName { get; set; }
  public bool ManualEntry { get; set; }
  public bool ManualSearch { get; set; }
  public bool PrimaryMuster { get; set; }
  public bool TopLevel { get; set; }
  [JsonIgnore]
  public bool IsOfflineLocation { get; set; } = false;

  /// <summary>
  /// Defaults to an active, non-mobile, off-site location with empty text fields, no parent, no
  /// expiry and no GPS fence.
  /// </summary>
  public LocationModel()
  {
    this.LocationID = null;
    this.IsOfflineLocation = false;

    this.LocationName = string.Empty;
    this.LocationTypeID = 0;
    this.Coordinates = string.Empty;
    this.IsMobile = false;
    this.IsActive = true;
    this.LocationType = string.Empty;
    this.NFCID = string.Empty;
    this.VerifyLocation = false;
    this.VerifyNFC = false;
    this.FacilityCheckout = false;
    this.ExpireDate = null;
    this.GPSFenceFeet = 0;
    this.EnforceGPSFence = false;
    this.OnSite = false;
    this.ParentID = null;
    this.ParentLocation = string.Empty;
    this.SyncID = null;
    this.LockName = false;
    this.ManualEntry = false;
    this.ManualSearch = false;
    this.PrimaryMuster = false;
    this.TopLevel = false;
  }

  /// <summary>
  /// Guid.Parse throws on a null or malformed id. Unlike the default constructor, this one marks
  /// the location as offline, on site and open to manual entry, and takes its name from the
  /// localized offline-scans title.
  /// </summary>
  public LocationModel(string id)
  {
    this.LocationID = Guid.Parse(id);
    this.IsOfflineLocation = true;

    this.LocationName = DORLALIA.Resources.Localization.AppStrings.Title_OfflineScans;
    this.LocationTypeID = 0;
    this.Coordinates = string.Empty;
    this.IsMobile = false;
    this.IsActive = true;
    this.LocationType = string.Empty;
    this.NFCID = string.Empty;
    this.VerifyLocation = false;
    this.VerifyNFC = false;
    this.FacilityCheckout = false;
    this.ExpireDate = null;
    this.GPSFenceFeet = 0;
    this.EnforceGPSFence = false;
    this.OnSite = true;
    this.ParentID = null;
    this.ParentLocation = string.Empty;
    this.SyncID = null;
    this.LockName = false;
    this.ManualEntry = true;
    this.ManualSearch = false;
    this.PrimaryMuster = false;
    this.TopLevel = false;
  }
}
