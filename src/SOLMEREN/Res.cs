namespace SOLMEREN
{
    /// <summary>
    /// Version settings: VersionStr is the decimal version ("1.25" counts as 1250) and VerNumber the
    /// build number.
    /// </summary>
    public class Res
    {
        public static string VersionStr = "1.0";
        public static string VerNumber = "1";
    }
}
