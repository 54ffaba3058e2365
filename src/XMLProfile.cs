/*
 * Keeps PDF security profiles as XML files in a profiles folder and tracks which profile is
 * current. XMLFiles scans the folder and turns each file into an XMLProfile through LoadXml. It
 * picks the current profile from a per-user registry value, with fallbacks, and SaveReg writes
 * that choice and two display flags back. XMLProfile saves its fields as attributes of one
 * PDFSecuritySettings element under a PDFSecurity root and reads them back, using defaults for
 * anything missing. Passwords pass through Crypting, which stores them as Base64 Rijndael output
 * under a key derived from a fixed built-in password.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

namespace eDocPluginPdfSecurity
{
    public class XMLProfile
    {
        /// <summary>
        /// The defaults match what LoadPDFSecuritySettings gives when every attribute is missing:
        /// no passwords, both flags off, and zero for both permission levels.
        /// </summary>
        public XMLProfile()
        {
            Name                = "";
            EnableOpenPassword  = false;
            EnablePermPassword  = false;
            OpenPassword        = "";
            PermissionsPassword = "";

            PrintingAllowed = 0;
            ChangesAllowed = 0;
            AllowFullCopy = false;
            AllowCopyForAccessibility = false;
        }

        /// <summary>
        /// Adds one PDFSecuritySettings element under node and returns the outer XML of the whole
        /// document, not just the new element, so node must belong to xmlDoc. Returns an empty
        /// string when either argument is null. Booleans are written as "1" or "0" and integers as
        /// decimal text, the forms LoadPDFSecuritySettings parses back.
        /// </summary>
        public string GetXMLContent(XmlDocument xmlDoc, XmlElement node)
        {
            if (xmlDoc == null)
                return "";

            if (node == null)
                return "";

            XmlElement elemEnvelope = xmlDoc.CreateElement("PDFSecuritySettings");
            if (elemEnvelope == null)
                return xmlDoc.DocumentElement.OuterXml;

            AppendAttribute(xmlDoc, elemEnvelope, "EnableOpenPassword", EnableOpenPassword ? "1" : "0");

            // A null password leaves the attribute out. An empty password writes an empty
            // attribute without encrypting it, and that loads back as an empty password.
            if(OpenPassword!=null)
            {
                AppendAttribute(xmlDoc, elemEnvelope, "OpenPassword", OpenPassword.Length > 0 ? crypt.Crypt(OpenPassword) : "");
            }

            AppendAttribute(xmlDoc, elemEnvelope, "EnablePermPassword", EnablePermPassword ? "1" : "0");

            if (PermissionsPassword != null)
            {
                AppendAttribute(xmlDoc, elemEnvelope, "PermissionsPassword", PermissionsPassword.Length > 0 ? crypt.Crypt(PermissionsPassword) : "");
            }


            AppendAttribute(xmlDoc, elemEnvelope, "PrintingAllowed", PrintingAllowed.ToString());

            AppendAttribute(xmlDoc, elemEnvelope, "ChangesAllowed", ChangesAllowed.ToString());

            AppendAttribute(xmlDoc, elemEnvelope, "AllowFullCopy", AllowFullCopy ? "1" : "0");

            AppendAttribute(xmlDoc, elemEnvelope, "AllowCopyForAccessibility", AllowCopyForAccessibility ? "1" : "0");
            
            // Calling this twice on the root node appends a second element; on load each element
            // is applied in turn, so the last one wins.
            node.AppendChild(elemEnvelope);
            return xmlDoc.DocumentElement.OuterXml;
        }

        /// <summary>
        /// Writes the profile to the profiles folder as the safe form of Name plus ".xml". A failed
        /// delete is ignored, so a missing file on the first save does not stop the move. Any other
        /// failure, including a move that finds the old file still present, is shown in a message
        /// box rather than thrown.
        /// </summary>
        public void SaveXML()
        {
            string xmlPath = MyUtils.profilesFolder + @"\" + MyUtils.GetSafeProfilePathName(Name) + ".xml";

            try
            {
                string strFile = GetXMLContent();
                // The new file is written beside the old one first, so a failed write keeps it.
                System.IO.File.WriteAllText(xmlPath + ".new", strFile);
                try
                {
                    System.IO.File.Delete(xmlPath);
                }
                catch (System.Exception) { }
                System.IO.File.Move(xmlPath + ".new", xmlPath);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(new ForeWnd(), ex.Message, Properties.Resources.pluginTitle);
            }
        }

        /// <summary>
        /// With bVerify false the path comes back whether or not the file exists. With bVerify true
        /// a missing file gives an empty string, which LoadXml then treats as not found.
        /// </summary>
        public string GetXmlPath(bool bVerify)
        {
            string strPath = MyUtils.profilesFolder + @"\" + MyUtils.GetSafeProfilePathName(Name) + ".xml";

            if (!bVerify)
                return strPath;


            if (File.Exists(strPath))
                return strPath;

            return "";
        }

        /// <summary>
        /// Builds a fresh document whose root is PDFSecurity and fills it through the two-argument
        /// overload; any exception there is swallowed and yields an empty string.
        /// </summary>
        public string GetXMLContent()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml("<PDFSecurity> </PDFSecurity>");
            XmlElement root = null;

            try
            {
                root = xmlDoc.DocumentElement;
            }
            catch { return ""; }

            string strXML = "";
            try
            {
                strXML = GetXMLContent(xmlDoc, root);
            }
            catch { }
            return strXML;
        }

        public string Name { get; set; }

        public bool EnableOpenPassword { get; set; }
        public string OpenPassword { get; set; }

        public bool EnablePermPassword { get; set; }
        public string PermissionsPassword { get; set; }

        /// <summary>
        /// Saved and reloaded as plain integers with no range check, so any value survives a save
        /// and load unchanged.
        /// </summary>
        public int PrintingAllowed { get; set; }
        public int ChangesAllowed { get; set; }
        public bool AllowFullCopy { get; set; }
        public bool AllowCopyForAccessibility { get; set; }

        /// <summary>
        /// Crypting holds no state, so results do not depend on which instance does the work.
        /// </summary>
        Crypting crypt = new Crypting();

        /// <summary>
        /// Skips the attribute silently when an argument is null or creating it throws, so a saved
        /// file can lack attributes; the loader then uses its defaults for them.
        /// </summary>
        private void AppendAttribute(XmlDocument xmlDoc, XmlElement elem, string name, string value)
        {
                if (xmlDoc == null)
                    return;
                if (elem == null)
                    return;

            try
            {
                XmlAttribute attr = xmlDoc.CreateAttribute(name);
                attr.Value = value;
                elem.Attributes.Append(attr);
            }
            catch { }
        }


        /// <summary>
        /// Reads each attribute on its own; a missing attribute, or one that int.TryParse rejects,
        /// gives 0. Flags are true for any nonzero integer, so "2" or "-1" load as true and "yes"
        /// loads as false.
        /// </summary>
        private void LoadPDFSecuritySettings(XmlElement elem)
        {
            int i = 0;
            string val = "";

            i = 0;
            if (elem.Attributes["EnableOpenPassword"] != null)
            {
                val = elem.Attributes["EnableOpenPassword"].Value;

                if (!int.TryParse(val, out i))
                {
                    i = 0;
                }
            }

            EnableOpenPassword = (i == 0 ? false : true);

            i = 0;
            if (elem.Attributes["EnablePermPassword"] != null)
            {
                val = elem.Attributes["EnablePermPassword"].Value;

                if (!int.TryParse(val, out i))
                {
                    i = 0;
                }
            }
            EnablePermPassword = (i == 0 ? false : true);

            val = "";
            OpenPassword = "";
            if (elem.Attributes["OpenPassword"] != null)
            {
                val = elem.Attributes["OpenPassword"].Value;
            }

            // A value that fails Base64 decoding or decryption is swallowed and leaves the
            // password empty.
            if (val != "")
            {
                try
                {
                    OpenPassword = crypt.Decrypt(val);
                }
                catch { }
            }

            PermissionsPassword = "";
            if (elem.Attributes["PermissionsPassword"] != null)
            {
                val = elem.Attributes["PermissionsPassword"].Value;
            }

            if (val != "")
            {
                try
                {
                    PermissionsPassword = crypt.Decrypt(val);
                }
                catch { }
            }

            i = 0;
            if (elem.Attributes["PrintingAllowed"] != null)
            {
                val = elem.Attributes["PrintingAllowed"].Value;
                if (!int.TryParse(val, out i))
                {
                    i = 0;
                }
            }
            PrintingAllowed = i;

            i = 0;
            if (elem.Attributes["ChangesAllowed"] != null)
            {
                val = elem.Attributes["ChangesAllowed"].Value;
                if (!int.TryParse(val, out i))
                {
                    i = 0;
                }
            }
            ChangesAllowed = i;

            i = 0;
            if (elem.Attributes["AllowFullCopy"] != null)
            {
                val = elem.Attributes["AllowFullCopy"].Value;

                if (!int.TryParse(val, out i))
                {
                    i = 0;
                }
            }

            AllowFullCopy = (i == 0 ? false : true);

            i = 0;
            if (elem.Attributes["AllowCopyForAccessibility"] != null)
            {
                val = elem.Attributes["AllowCopyForAccessibility"].Value;

                if (!int.TryParse(val, out i))
                {
                    i = 0;
                }
            }

            AllowCopyForAccessibility = (i == 0 ? false : true);
        }


        /// <summary>
        /// Applies every child element named PDFSecuritySettings in document order. Returns true
        /// even when none is found, and then the properties keep the values they had.
        /// </summary>
        public bool LoadXml(XmlElement node)
        {
            if (node == null)
                return false;

            foreach (XmlElement elem in node.ChildNodes)
            {
                if (elem.Name == "PDFSecuritySettings")
                {
                    LoadPDFSecuritySettings(elem);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false when the profile file is absent, unreadable or not well-formed XML, and
        /// the properties are left untouched on each of those paths. Otherwise it returns the
        /// result of the element overload.
        /// </summary>
        public bool LoadXml()
        {
            string xmlPath = GetXmlPath(true);

            Program.debugProg("xmlPath = " + xmlPath);
            if (!System.IO.File.Exists(xmlPath))
            {
                Program.debugProg("NOT EXIST xmlPath = " + xmlPath);
                return false;
            }


            string s = "";
            try
            {
                s = System.IO.File.ReadAllText(xmlPath);
            }
            catch { return false; }

            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.LoadXml(s);
            }
            catch { return false; }

            XmlElement node = xmlDoc.DocumentElement;

            bool bRet = LoadXml(node);

            return bRet;
        }

        /// <summary>
        /// SaveReg passes the profile object itself to SetValue, which stores a non-standard type
        /// through ToString, so this Name becomes the registry entry.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Encrypts and decrypts short strings with Rijndael. Key and IV come from PasswordDeriveBytes
    /// over the string Text builds and a fixed salt, so Crypt and Decrypt stay inverses across runs
    /// and the same input always yields the same output.
    /// </summary>
    class Crypting
    {
        internal Crypting()
        {
        }

        /// <summary>
        /// Builds the derivation password from constants only, so every call returns the same
        /// 64-character string; any change here makes stored passwords undecryptable.
        /// </summary>
        string Text()
        {
            char[] s = new char[64];
            int x = 37;
            int y = 101;

            for (int i = 0; i < 64; i++)
            {
                s[i] = (char)(32 + ((x * x + x + y + 17) % 32));
                x = x + 2 * y % 331;
                y = y + 2 * x % 133;
            }
            return new string(s);
        }

        internal string Crypt(string s)
        {
            return Encrypt(s, Text());
        }
        internal string Decrypt(string s)
        {
            return Decrypt(s, Text());
        }

        /// <summary>
        /// Closing the CryptoStream flushes the final padded block into ms; reading ms before Close
        /// would drop that block.
        /// </summary>
        byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            if (ms == null)
                return null;

            System.Security.Cryptography.Rijndael alg = System.Security.Cryptography.Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;

            System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, alg.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            cs.Close();
            byte[] encryptedData = ms.ToArray();

            return encryptedData;
        }

        /// <summary>
        /// Mirrors Encrypt by writing the ciphertext through a decryptor. A wrong key or bad
        /// padding makes Close throw, and the callers in XMLProfile catch that.
        /// </summary>
        byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.Security.Cryptography.Rijndael alg = System.Security.Cryptography.Rijndael.Create();

            alg.Key = Key;
            alg.IV = IV;
            System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, alg.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            cs.Close();
            byte[] decryptedData = ms.ToArray();

            return decryptedData;
        }

        /// <summary>
        /// Text is encoded as UTF-16 before encryption and the output as Base64 so it fits in an
        /// XML attribute. The key is taken before the IV from the same PasswordDeriveBytes
        /// instance; reordering these calls would derive different values and break existing files.
        /// </summary>
        string Encrypt(string clearText, string Password)
        {
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            System.Security.Cryptography.PasswordDeriveBytes pdb = new System.Security.Cryptography.PasswordDeriveBytes(Password,
            new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c, 0x0d });
            byte[] encryptedData = Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));

            if (encryptedData == null)
                return "";
            return Convert.ToBase64String(encryptedData);
        }

        /// <summary>
        /// The exact inverse of Encrypt: Base64 decoding throws FormatException on malformed text,
        /// and the bytes must be read back as UTF-16.
        /// </summary>
        string Decrypt(string cipherText, string Password)
        {
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            System.Security.Cryptography.PasswordDeriveBytes pdb = new System.Security.Cryptography.PasswordDeriveBytes(Password,
               new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c, 0x0d });
            byte[] decryptedData = Decrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            return System.Text.Encoding.Unicode.GetString(decryptedData);
        }
    }


    /// <summary>
    /// Holds the loaded profile list, the current profile and two flags that are read from and
    /// written to the same per-user registry key.
    /// </summary>
    public class XMLFiles
    {
        public List<XMLProfile> profiles = new List<XMLProfile>();
        public XMLProfile       currentProfile = null;

        public bool bAllowSelectProfile = false;
        public bool bShowSecPane        = false;

        public XMLFiles()
        {
        }

        /// <summary>
        /// Reads the registry settings first, then rebuilds profiles from the *.xml files directly
        /// in folder. Each registry read is guarded, so a missing key or a value of another type
        /// leaves the name at the default and the flags false. An empty folder returns early
        /// through AddDefaultProfile, which adds nothing if profiles still holds entries from an
        /// earlier call. A missing folder makes GetFiles throw.
        /// </summary>
        public bool GetXMLFilesFromFolder(string folder)
        {
            Program.debugProg("GetXMLFilesFromFolder: " + folder);
            int    i = 0;
            string profileName = "";

            try
            {
                string regPathArg = MyUtils.regPath + @"\" + MyUtils.argPrinterAlt;
                using (Microsoft.Win32.RegistryKey subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPathArg))
                {
                    if (subKey != null)
                    {
                        try
                        {
                            profileName = (string)subKey.GetValue("currentProfile", MyUtils.defaultProfileName);
                        }
                        catch { }

                        i = 0;
                        try
                        {
                            // The cast only succeeds for a DWORD value; any other type throws and
                            // leaves i at 0.
                            i = (int)subKey.GetValue("allow-select-profile", 0);
                        }
                        catch { }
                        bAllowSelectProfile = ((i == 0) ? false : true);

                        i = 0;
                        try
                        {
                            i = (int)subKey.GetValue("show-security-pane", 0);
                        }
                        catch { }
                        bShowSecPane = ((i == 0) ? false : true);

                        subKey.Close();
                    }
                }
            }
            catch (System.Exception)
            {
                Program.debugProg("EXCEPTION OpenSubKey");
            }



            string       filter = "*.xml";
            DirectoryInfo info = new DirectoryInfo(folder);
            FileInfo[]   files = info.GetFiles(filter, SearchOption.TopDirectoryOnly);
            if (files.Length == 0)
            {
                AddDefaultProfile();
                return true;
            }

            if (profiles == null)
            {
                profiles = new List<XMLProfile>();
            }
            while (profiles.Count > 0)
            {
                profiles.RemoveAt(0);
            }

            currentProfile = null;

            foreach (FileInfo x in files)
            {
                string name = x.Name;
                bool bDefault = false;
                // Strips the four-character ".xml" extension, so "Default.xml" becomes "Default".
                name = name.Remove(name.Length - 4);

                XMLProfile p = new XMLProfile();

                // A file named default in any casing is listed under MyUtils.defaultProfileName
                // and kept first in the list.
                if (name.ToLower() == "default".ToLower())
                {
                    p.Name = MyUtils.defaultProfileName;
                    bDefault = true;
                }
                else
                {
                    p.Name = name;
                }

                p.LoadXml();

                // The registry name goes through the same GetSafeProfilePathName that builds file
                // names and is then compared with the file's base name, ignoring case; with
                // several matches the last file wins.
                if (MyUtils.GetSafeProfilePathName(profileName).ToLower() == name.ToLower())
                {
                    currentProfile = p;
                }

                if (bDefault)
                {
                    profiles.Insert(0, p);
                }
                else
                {
                    profiles.Add(p);
                }
            }

            // The current profile is chosen in this order: the registry name, then the default
            // profile, then the first file found.
            if (currentProfile == null)
            {
                foreach (XMLProfile p in profiles)
                {
                    if (p.Name.ToLower() == MyUtils.defaultProfileName.ToLower())
                    {
                        currentProfile = p;
                        break;
                    }
                }
            }

            if (currentProfile == null)
            {
                if (profiles.Count > 0)
                {
                    currentProfile = profiles[0];
                }
            }


            return true;
        }

        /// <summary>
        /// Creates the key if needed and stores the current profile and both flags as 0 or 1.
        /// Failures, including a null currentProfile, are ignored.
        /// </summary>
        public void SaveReg()
        {
            string regPathArg = MyUtils.regPath + @"\" + MyUtils.argPrinterAlt;

            try
            {
                using (Microsoft.Win32.RegistryKey subKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPathArg))
                {
                    if (subKey != null)
                    {
                        subKey.SetValue("currentProfile", currentProfile);
                        subKey.SetValue("allow-select-profile", (bAllowSelectProfile?1:0));
                        subKey.SetValue("show-security-pane", (bShowSecPane ? 1 : 0));
                        subKey.Close();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Does nothing when profiles already has entries. Otherwise the new default becomes
        /// current and is written to disk at once, so the next folder scan finds its file.
        /// </summary>
        private void AddDefaultProfile()
        {
            if (profiles.Count > 0)
                return;

            XMLProfile profile = new XMLProfile();
            profile.Name = MyUtils.defaultProfileName;

            profiles.Add(profile);
            currentProfile = profile;
            currentProfile.SaveXML();
        }
    }
}
