using System;

namespace AlviTec.EnterpriseArchitect.API
{
    public static class GuidUtility
    {
        /// <summary>
        /// The form the repository keeps guids in: braces and upper case, e.g.
        /// "{3F2504E0-4F89-11D3-9A0C-0305E82C3301}".
        /// </summary>
        public static string FormatAsRegistryGuid(this Guid guid)
        {
            return guid.ToString("B").ToUpperInvariant();
        }
    }
}
