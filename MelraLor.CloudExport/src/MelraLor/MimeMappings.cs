using System;
using System.Collections.Generic;

namespace MelraLor
{
    /// <summary>
    /// Mime types of the files of a web package, by file extension.
    /// </summary>
    internal static class MimeMappings
    {
        /// <summary>
        /// AwsUpload reads every type but image/png, image/jpeg and the octet-stream ones as text,
        /// so only text types and those two image types are listed.
        /// </summary>
        private static readonly Dictionary<string, string> mappings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".png", "image/png" },
            { ".jpg", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
            { ".html", "text/html" },
            { ".htm", "text/html" },
            { ".js", "application/javascript" },
            { ".css", "text/css" },
            { ".json", "application/json" },
            { ".obj", "text/plain" },
            { ".mtl", "text/plain" },
            { ".txt", "text/plain" },
        };

        /// <summary>
        /// Returns the mime type of an extension such as ".html", application/octet-stream if it is
        /// not listed.
        /// </summary>
        public static string GetMimeType(string extension)
        {
            string mimeType;
            return mappings.TryGetValue(extension, out mimeType) ? mimeType : "application/octet-stream";
        }
    }
}
