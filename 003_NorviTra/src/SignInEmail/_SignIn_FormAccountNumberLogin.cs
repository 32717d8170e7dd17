namespace SignInEmail
{
    /// <summary>
    /// Settings of the account box of the sign-in windows. inputTips is the hint the box shows
    /// until the user types in it, which is taken out of the box's text before the account is
    /// checked.
    /// </summary>
    internal sealed class _SignIn_FormAccountNumberLogin
    {
        private static readonly _SignIn_FormAccountNumberLogin defaultInstance = new _SignIn_FormAccountNumberLogin();

        public static _SignIn_FormAccountNumberLogin Default
        {
            get { return defaultInstance; }
        }

        public string inputTips
        {
            get { return MultiLingual.PublicLanguage._Account; }
        }
    }
}
