/*
 * Stores the connection settings (host, key, window position and voice flag) as newline-separated
 * UTF-8 text, encrypted with DPAPI for the current Windows user. Load fills the static fields and
 * blanks host and key if reading or decryption fails. Save writes the values in the order Load
 * reads them back.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EldaLin
{
    // The connection settings. The API key is DPAPI-encrypted: meaningless
    // outside this user account.
    static class Settings
    {
        static readonly string Dir = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EldaLin");
        static readonly string FilePath = Path.Combine(Dir, "remote.dat");

        public static string Host = "";
        public static string Key = "";
        public static int X = -1, Y = -1;   // window position, -1 = unset
        public static bool Voice;          // voice control on

        /// <summary>
        /// Whitespace-only values count as empty, because Load trims each line.
        /// </summary>
        public static bool Configured { get { return Host.Length > 0 && Key.Length > 0; } }

        public static void Load()
        {
            try
            {
                if (!File.Exists(FilePath)) return;
                // Throws for unreadable data, so control goes to the catch.
                byte[] plain = ProtectedData.Unprotect(File.ReadAllBytes(FilePath), null, DataProtectionScope.CurrentUser);
                string[] lines = Encoding.UTF8.GetString(plain).Split('\n');
                Host = lines[0].Trim();
                Key = lines.Length > 1 ? lines[1].Trim() : "";
                // Position is read only when both lines exist; an unparsable line sets that
                // coordinate to 0, not -1.
                if (lines.Length > 3)
                {
                    int.TryParse(lines[2], out X);
                    int.TryParse(lines[3], out Y);
                }
                Voice = lines.Length > 4 && lines[4].Trim() == "voice";
            }
            catch { Host = ""; Key = ""; }   // corrupt / from another user — start blank
        }

        public static void Save()
        {
            try
            {
                Directory.CreateDirectory(Dir);
                // An empty fifth line means voice is off.
                byte[] plain = Encoding.UTF8.GetBytes(Host + "\n" + Key + "\n" + X + "\n" + Y + "\n" + (Voice ? "voice" : ""));
                // Errors are swallowed, so a failed save leaves no trace.
                File.WriteAllBytes(FilePath, ProtectedData.Protect(plain, null, DataProtectionScope.CurrentUser));
            }
            catch { }
        }
    }
}
