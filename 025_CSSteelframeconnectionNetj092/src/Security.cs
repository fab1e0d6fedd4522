namespace CS_Steel_frame_connection_Net_j092
{
    /// <summary>
    /// Names under which the connection and the detail ask pelnovel.Security for a licence. The
    /// values of the shipped product are not in the project: the plug-in names and version 1.0.0.0
    /// stand in for them.
    /// </summary>
    public static class Security
    {
        public const string APRODCONN = "CS_Steel_frame_connection_Net_j092";
        public const string APRODDLL = "CS_Steel_frame_detail_Net_d092";
        public const string VERSIONNUMBER = "1.0.0.0";
    }
}
