namespace Social_Frenzy.Models
{
    using System;
    using System.IO;
    using System.Linq;

    // An upload kept in ~/Images/: pictures only, each under a new name so that none replaces another.
    public static class ImageFile
    {
        private static readonly string[] Types = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };

        public static bool IsPicture(string fileName)
        {
            return Types.Contains(Path.GetExtension(fileName).ToLowerInvariant());
        }

        public static string NewName(string fileName)
        {
            return Guid.NewGuid().ToString("N") + Path.GetExtension(fileName).ToLowerInvariant();
        }
    }
}
