/*
 * Parses and compares three-part numeric versions. The string overload of Compare turns any parse
 * failure into an Error result instead of an exception.
 */
using System;

namespace IMonkeyCourseWare
{
    public class AppVersion
    {
        public AppVersion(string version)
        {
            var sp = version.Split('.');
            // Only exactly three dot-separated integers pass: "1.2.3" is accepted, while "1.2" or
            // "1.2.x" throws.
            if (sp.Length != 3 || !int.TryParse(sp[0], out var major) ||
                !int.TryParse(sp[1], out var develop) || !int.TryParse(sp[2], out var patch))
            {
                throw new Exception(version + " not a version string");
            }

            Major = major;
            Develop = develop;
            Patch = patch;
        }

        public int Major { get; }
        public int Develop { get; }
        public int Patch { get; }

        public VersionCompareType Compare(AppVersion version)
        {
            // Checks the parts from most to least significant and reports the first that differs,
            // so 2.0.0 against 1.5.3 gives MajorVersionDiff even though the other parts differ
            // too.
            if (Major != version.Major)
                return VersionCompareType.MajorVersionDiff;
            if (Develop != version.Develop)
                return VersionCompareType.DevelopVersionDiff;
            if (Patch != version.Patch)
                return VersionCompareType.PatchVersionDiff;
            return VersionCompareType.Ok;
        }

        public VersionCompareType Compare(string version)
        {
            try
            {
                return Compare(new AppVersion(version));
            }
            catch
            {
                return VersionCompareType.Error;
            }
        }

        public override string ToString()
        {
            return $"{Major}.{Develop}.{Patch}";
        }
    }
}
