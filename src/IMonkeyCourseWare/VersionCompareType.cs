/*
 * Outcomes of AppVersion.Compare: the most significant differing part, or Error.
 */
namespace IMonkeyCourseWare
{
    public enum VersionCompareType
    {
        Ok = 0,
        MajorVersionDiff = 1,
        DevelopVersionDiff = 2,
        PatchVersionDiff = 3,
        Error = 99,
    }
}
