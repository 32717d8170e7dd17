namespace NorviTra
{
    /// <summary>
    /// The tags of the member-centre popup that MainForm.MenbroReturn handles as languages: the
    /// culture names the settings keep as DefaultLanguage, and the tag of the welcome page.
    /// </summary>
    public static class Language
    {
        public const string ZH_CN = "zh-CN";
        public const string EN_US = "en-US";
        public const string ZH_TW = "zh-TW";
        public const string PT_PT = "pt-PT";
        public const string FR_FR = "fr-FR";
        public const string IT_IT = "it-IT";
        public const string ES_ES = "es-ES";

        /// <summary>Opens the welcome brochure page.</summary>
        public const string W1250 = "W1250";
    }
}
