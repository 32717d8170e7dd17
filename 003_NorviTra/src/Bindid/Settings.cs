namespace Bindid
{
    /// <summary>Names of the settings (nodes of Lang\Default.dll) that the guides clear once shown.</summary>
    public static class Settings
    {
        public static class Information
        {
            /// <summary>The guide shown on the first start.</summary>
            public const string IsFirstStartKey = "Guide";
        }
    }
}
