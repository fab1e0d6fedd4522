using System;
using System.Reflection;

namespace pelnovel
{
    public static class Constants
    {
        /// <summary>
        /// The host's empty double: a data field that the dialog left unset holds this value.
        /// </summary>
        public const double DEF = -2147483648.0;

        public const double RAD_TO_DEG = 180.0 / Math.PI;

        public const double DEG_TO_RAD = Math.PI / 180.0;

        /// <summary>
        /// Least distance for two points to count as distinct.
        /// </summary>
        public const double CS_EPSILON = 0.001;

        /// <summary>
        /// How ConnectPartToPart joins two parts; dialogs store the value as an int.
        /// </summary>
        public enum ConnectionType
        {
            CREATE_NO_CONNECTION,
            WELD,
            CAST_UNIT,
        }

        /// <summary>
        /// The version of the running program, for its version label.
        /// </summary>
        public static string GetProtectedVersion()
        {
            Assembly program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return program.GetName().Version.ToString();
        }
    }
}
