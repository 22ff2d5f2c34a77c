/*
 * Returns the version number of the assembly that holds acscVersion, formatted by
 * Version.ToString.
 */
namespace Africa_CosMosSEED
{
    public class acscVersion
    {
        public string GetVersion()
        {
            return typeof(acscVersion).Assembly.GetName().Version.ToString();
        }
    }
}
