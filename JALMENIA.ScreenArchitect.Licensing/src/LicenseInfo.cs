/*
 * Holds the fields decoded from a licence key as settable properties. LicenseInfoValidator checks
 * that ProductType and LicenseType name defined enum members.
 */
using System;

namespace JALMENIA.ScreenArchitect.Licensing
{
    /// <summary>
    /// What a decoded licence key says.
    /// </summary>
    public class LicenseInfo
    {
        public ProductType ProductType { get; set; }

        public LicenseType LicenseType { get; set; }

        public ushort SequenceNumber { get; set; }

        public DateTime GeneratedDate { get; set; }

        public bool CanExpire { get; set; }

        public DateTime ExpireyDate { get; set; }

        public DateTime MaintenanceEndDate { get; set; }
    }
}
