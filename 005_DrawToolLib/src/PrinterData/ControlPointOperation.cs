namespace DrawToolLib.PrinterData
{
    /// <summary>
    /// Stand-in for the edition service's control points: the official edition registers each
    /// signed-in user there. That service is not part of this source and its address is not in it,
    /// so the registration is only written to the log.
    /// </summary>
    public static class ControlPointOperation
    {
        public static void AddControlPoint(string userId)
        {
            SimpleLog.Log("AddControlPoint " + userId, "ControlPoint");
        }
    }
}
