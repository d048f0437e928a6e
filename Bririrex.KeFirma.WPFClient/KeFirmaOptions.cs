/*
 * Loads and saves the WPF client's settings and works out its license state when the object is
 * built. The constructor first sets demo license values, empties the temp folder and reads the
 * license file. It then parses kefirma.properties into one lowercase-keyed dictionary that every
 * property and SaveOptions share. The password is kept decrypted in memory and written back
 * encrypted under the "pwd" key. Comment lines are kept under their line numbers so a save can
 * write them out again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Reflection;
using Bririrex.KeFirma.Core;
using System.Windows.Media;
using System.Xml.Serialization;
using KeFirma.LicenseSystem;

namespace Bririrex.KeFirma.WPFClient
{
    /// <summary>
    /// Holds one in-memory copy of the options. Properties read and write the dictionary directly,
    /// and nothing reaches disk until SaveOptions runs, except lastOpenedFolder, which writes its
    /// file at once.
    /// </summary>
    public class KeFirmaOptions
    {
        /// <summary>
        /// Full path of kefirma.properties next to the executing assembly, set in the constructor.
        /// </summary>
        private string _optionFile;
        /// <summary>
        /// Holds two kinds of entries: option keys in lowercase, and comment lines keyed by their
        /// 1-based line number as a string. SaveOptions tells them apart by whether the key parses
        /// as an integer.
        /// </summary>
        private Dictionary<string, string> _options;
        private KeFirmaLog _logFile;
        /// <summary>
        /// The same key both decrypts "pwd" on load and encrypts it on save. With a different key,
        /// stored passwords fail to decrypt and fall back to their raw text.
        /// </summary>
        private string _optionPasswordKey = "<OPTION-PASSWORD-KEY>";
        /// <summary>
        /// Order matters here. licenseRequester and _licenseFilePath must be set before
        /// CheckLicense uses them, and the demo defaults must be set first so a missing or bad
        /// license leaves them in place.
        /// </summary>
        public KeFirmaOptions(KeFirmaLog logFile)
        {
            // Desktop is only the fallback. The saved folder from kfrmlof.tmp replaces it when
            // that file exists.
            _lastOpenedFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            _licIsValid = false;
            _logFile = logFile;
            _optionFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\kefirma.properties";
            _lastFolderFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\kfrmlof.tmp";

            if (File.Exists(_lastFolderFile))
            {
                _lastOpenedFolder = File.ReadAllText(_lastFolderFile);
            }
            // May end the process if the temp folder can't be created or emptied, so nothing after
            // this runs in that case.
            CheckTempDirectory();
            licenseRequester = new LicenseRequester();
            _licenseFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\kefirma.license";
            _licWacomLicenseCode = "<WACOM-INK-SDK-LICENSE>";
            _licSignMode = "FLAT";
            // Self-signed demo certificate (PKCS12); App.config's pfxpassword setting opens it.
            _licSignCertificate = Convert.FromBase64String("MIIJ0gIBAzCCCZgGCSqGSIb3DQEHAaCCCYkEggmFMIIJgTCCBA8GCSqGSIb3DQEHBqCCBAAwggP8AgEAMIID9QYJKoZIhvcNAQcBMBwGCiqGSIb3DQEMAQMwDgQIhevpE0HCEhICAggAgIIDyPdACyU2BkoHm5ud3PlRKOZrgWV00YlESYp+ZVl4tCxjizuuzLYrPvQuX9l4obXyDlI0qr7vPVRrEtdxorHZemGHo3DLH5SeBhKN88jjwZUfTj2DXx2gDUg1VtjYo7qc2FBWRzMXRKMYblamCLj6vAc909qJFMvkBZt1EOGzbOebx1KS+5a1dU7UumSykEzOyrR8ipKTx8wDTnbowPQEh9YuP0IKfgi980/UkfDkNJeIvzKBKeK9axdIb59pj+IxiEaPlCMMxz7hm//q+L5RmfB/Zjvy+lXpPRuC5qM4UTGTViZ4oj8ydZY8E9cSyvpP+fLg2uss4DIdVou6CIXAhvBZfrXynx2kG++ZYKGfyxLP0EZ1jm4HC4jE/MmeJil/bRVyQ99Zz/I2Kn22HzIrGFQfWcuCA0GJj15zf+IiNH9qv3XPjIKpU9d8hivyRQ6uXHogq0PIT3aI1o3XEqXZAwUGIMGOHPzhk7p9tGlBUfevwhLa8ngWnFoqEnUQsBHSm9wi+FWfarWjT3ieLV0Kvv12RveVJ7wQPHUEnmzIvQ13Q1znCZG9/1xijE5ZqxNlH9A2RDGEdVN4GwlOlDsS6akWP+3EOxoDt35+6m5j1CH4EYoLGFcm+J2mIxgx5HIc2ursnFITDQf0KF2KEYEAKL6kVaNtJ804LXwlH2B0UhxQ8Clbx97afKA2TDqf/Tif+XSbhF5jbubS45MqaQh3hkmVrG8owGaE2wHdJHZX0USYQz4ZBUh2AgIfDmGDyvS36W1hp4sAWin/51kyVcOfxseo5PUJ/tnwoJrjfkd2s/6pxXOp8x2qutIiqCITxh8f+GZmi0BiEIesR8sU940gbY2GgOIDZ6luCU7n7enn3h3KnL0Wkf7FRDnBSZE7KShMI8jIiwo8c49S0q41v86oShzN9x0j1We8m+wtoUCaGYdg9WWg2X2UKcQNYbkXtN58lroJwG//vlws1KsXEbDVyscu5hmgELHOSLxiNaky21+fcycOsckIClELF70nAc4cq5WR+858B2XLlhffAARQogftZeM9+PuCRy+EDH7qzqVFMJ/ovUXIgQXE2FGOXfHWdGE9uZdy78MugItzaj/Mqk/37/Kibk+l3nErTJv5sE2iPprlNKDIiirxJklz0rue5iymAvZGHSgxEUBJk3BuzbBjjpbgwZrRwuJwR0cVf4TSPlA4qW9EkW412YMd1cBGtqYTKY3Dc2izmkbYDh3o0rSDC2i/SY2KBoH98tb4NCJUuMpGKep93oqXF4WN3dVBld5Lr+dQ2iXgMIIFagYJKoZIhvcNAQcBoIIFWwSCBVcwggVTMIIFTwYLKoZIhvcNAQwKAQKgggTuMIIE6jAcBgoqhkiG9w0BDAEDMA4ECDgzqsRFsMtPAgIIAASCBMgcCVnaAe0mv2JAAkJN02n52tlWsQk9TpjimHD+I7/NJpdfaWl2I4yR7mHhjn+38AXf1JT4RBvCsDfVuo2FzP20zmZoKF10Ai7Y4bxB2Lgrtsu3CJPvAHOEbb0ING/uoL4IQT1RTD6vJZmNpx4thjXNaoYh6e8sQezMZCqGfOuOd3GiG/WKmSh12bDwicWsiYwPld1Xf3x/xvFwo0/meXmEwK6WFAgczs+m0h7fqSiiYdyMXrzo0vuKruSnaKM7mLhpWRpoUYP4aFdt6mZrKJ+364BfwA14fSc3RzR+p+cs3jc11doL5kSkyk9HkdrLGyVPrrzpw++7vKSTF/hszmjqyudYyZbrhjNvmGqzs7MAH2wAaAU5CtEEjNZ653+aFC0CDUM9cnywleTxx5dWkG2ZFeq/Vz9ZGwrYDKuSlDErdTsRohMdcOQg5v1jgnfjvFLeOiiuvTVj+mGxFZfcJV9/ZzNgota3sK2KQgxhNBgFns0r+X+r7KfQOBnL7bGDg/xsn2s2lL8W7nbmW9k0jpvXu2B1KdrFEwWSURT6gQIXK3rdhiOgdxtu6lvG741TDotJ+p8zEvoDb34u+F+4illbG5HUxOL8B2KnvH5OXD1yBnrrgi+bXRCyiZUsrKGImiBTAg5ZaHiahJ5/b3SCJCNfLYwJafUllq+/5fAZKg0bzSLba9I91eqOGT5BC93bOjLOuWNdCvqA5YLPyHeW1GuY29AXMtspkdknYf7/VxP8edJhnGgJBgqOw/jbFk9rTp6oxLipZ0m69GUk/Y65Oqbx6/4H9qNkh0nKoO8C4uUCQXAa9UukWv9+vNVzLkYEAKpa1sU7G2AdRjgQSIzJG94sFiUJGU7wqVSkbzf9K417KouCEtgR/u48XVCXG8RnoKhI7QQp5HJW1QhHtVAEY6Acw43MJOsrl+404MckubdaehbGrhGTSOhoY5MLfefcMcgih9l9eDZnA7MVaLEC+LNKgu97O4wuaIzgtD1/TA8GGeZWOVFum/J7Qt1jKPZdgpIEdPs7NshLswpCe7SHwBTSF418TIPfBc5RZF9mtvgPOlugD18lfSpearJAiZjX9Ky3tuCY7HfEUVIijos2XV5SUhAgUY7yddrkFPDDtlKwUIbQRa4R3t9sDA6PRLKkNnmW4THfTbQnCUHTnpcZ9bUR9CpZTPup2rnBI4SgDvpoqlCYLYefmohT98v650nFjKA5lpK+ZCEOI2BklcxFnaHmfolECeQOhYy2KQkUqgtqTUGl4escz2IrAri5gakO+XJ/065f9//sAd26fIEq8vBL4EJZKnjtRL+FoH62CQkAmGMYjurkowoUydauH+yGIWkSsjdT6wgYuocAWVkvHWUfpWBFsuzF+JS7IxEWZbe+UpGzGPNgLPifdAth7Pp6/4/vHJWzsMeZu1/20mlfzfIDN7pJEVGlYDQ9wHEhlTbiSmj0plS4fwX11WbFbvcJmZ8H5hYvM67HVZa0d2boF4qcx2OKyY2z/QcesB0T/yh3r+kqurdSgEZxOI3ZxWv+CZYBrpbmFFoOncM1y+14G/n+ZRN4X5nlSyFtjC43hvrlRduEQH4Khoa6LV35iBhnc7FvFW7nri5DAbSqVcGv+EkBTBgflMsKhzoxTjAjBgkqhkiG9w0BCRUxFgQUVDQ9F9hTF44XFE9DZgGKRC5VmWowJwYJKoZIhvcNAQkUMRoeGABLAGUARgBpAHIAbQBhACAARABlAG0AbzAxMCEwCQYFKw4DAhoFAAQUt0O8iK86PJALliGFyjQc7HYT4Q8ECHYcCvIF2EjSAgIIAA==");
            // Overwrites the certificate, license code, sign mode and type only when a license
            // validates and deserializes.
            CheckLicense();

            // Runs last and does not depend on the license fields.
            LoadOptionsFromFile();
        }

        /// <summary>
        /// Reads the file line by line and skips blank lines. Each line is one of three kinds: a
        /// comment, a known key, or an unrecognized line that is logged and dropped. Dropped lines
        /// are therefore lost on the next save.
        /// </summary>
        private void LoadOptionsFromFile()
        {
            _logFile.WriteLog(KeFirmaLogLevels.Info, String.Format("Reading options from {0} ...", _optionFile));
            // A fresh dictionary on every call, so nothing from an earlier load survives.
            _options = new Dictionary<string, string>();
            if (File.Exists(_optionFile))
            {
                int lineNumber = 0;
                // Set when the legacy plaintext "password" key is seen, so the file can be
                // rewritten in the encrypted form after the loop.
                bool oldpassword = false;
                foreach (string line in File.ReadLines(_optionFile))
                {
                    lineNumber++;
                    if (line.Trim().Length > 0)
                    {
                        // Split with a limit of 2 keeps any further '=' inside the value, so an
                        // encrypted pwd ending in Base64 padding survives intact. A line with no
                        // '=' yields a single element and is taken as an unrecognized option.
                        string[] keyValue = line.Split(new[] { '=' }, 2);
                        string prop = keyValue.Length > 1 ? keyValue[0].ToLower().Trim() : "";
                        // The test is on the untrimmed text, so only a '#' in the first column
                        // marks a comment, with or without '='.
                        if (!keyValue[0].StartsWith("#"))
                        {
                            switch (prop)
                            {
                                case "password":
                                    _logFile.WriteLog(KeFirmaLogLevels.Info, "Password option is deprecated. It will be authomatically converted.");
                                    // An option given twice, or both "password" and "pwd", keeps
                                    // the value of the later line.
                                    _options[prop] = keyValue[1].Trim();
                                    oldpassword = true;
                                    break;
                                // Decrypted text goes under "password", not "pwd". The rest of the
                                // class and SaveOptions work only with "password".
                                case "pwd":
                                    string pwd = keyValue[1].Trim();
                                    if (!pwd.Equals(""))
                                    {
                                        //password cannot be empty.
                                        try
                                        {
                                            // If decryption throws, pwd keeps the trimmed stored
                                            // text, so the Base64 string itself becomes the
                                            // in-memory password.
                                            pwd = LicenseSecurity.AESDencryptFromBase64(keyValue[1].Trim(), _optionPasswordKey);
                                        }
                                        catch (Exception)
                                        {
                                            _logFile.WriteLog(KeFirmaLogLevels.Info, "Invalid password format. Please enter password using the options form.");
                                        }
                                    }
                                    _options["password"] = pwd;
                                    break;
                                case "scalefactor":
                                    _options[prop] = keyValue[1].Trim();
                                    break;
                                case "sigstring":
                                case "url":
                                case "username":
                                case "codicetablet":
                                case "autoclose":
                                case "openoutputfolder":
                                    _options[prop] = keyValue[1].Trim();
                                    break;

                                case "printer":
                                    _options[prop] = keyValue[1].Trim();
                                    break;

                                case "zebra":
                                    _options[prop] = keyValue[1].Trim();
                                    break;

                                // Kept only if the path is rooted and already exists. Otherwise
                                // the key stays absent and GetOutputFolder returns "".
                                case "outputfolder":
                                    String outputFolder = keyValue[1].Trim();
                                    if (Path.IsPathRooted(outputFolder))
                                    {
                                        if (Directory.Exists(outputFolder))
                                        {
                                            outputFolder = Path.GetFullPath(outputFolder);
                                            // Normalizes to one trailing separator. For example,
                                            // "C:\out" becomes "C:\out\", so callers can append
                                            // file names directly.
                                            if (!outputFolder.EndsWith(@"\")) { outputFolder += @"\"; }
                                            _options["outputfolder"] = outputFolder;
                                            _logFile.WriteLog(KeFirmaLogLevels.Debug, "Setting OutputFolder to " + outputFolder);
                                        }
                                        else
                                        {
                                            _logFile.WriteLog(KeFirmaLogLevels.Info, String.Format("Ignoring OutputFolder: path doesn't exists"));
                                        }
                                    }else
                                    {
                                        _logFile.WriteLog(KeFirmaLogLevels.Info, String.Format("Ignoring OutputFolder: must be a full path"));
                                    }
                                    
                                    break;
                                // Unknown keys are not stored, so SaveOptions does not write them
                                // back.
                                default:
                                    _logFile.WriteLog(KeFirmaLogLevels.Info, String.Format("Unrecognized option at line {0}", lineNumber));
                                    break;
                            }
                        }
                        else//kefirma.properties comment
                        {
                            // Line numbers rise with each line, so Add never meets a duplicate key
                            // here.
                            _options.Add(lineNumber.ToString(), line);
                        }
                    }
                }
                _logFile.WriteLog(KeFirmaLogLevels.Info, "Reading options done.");                
                // Saving right after the load rewrites the file with "pwd=" plus encrypted text in
                // place of the plaintext line.
                if (oldpassword)
                {
                    _logFile.WriteLog(KeFirmaLogLevels.Info, "Converting old password option to new pwd.");
                    SaveOptions();
                }
            }
            else
            {
                // Without a file every key gets a default. A file that exists but lacks a key
                // leaves that key out, and the properties below then read it as "".
                _logFile.WriteLog(KeFirmaLogLevels.Info, String.Format("File not found {0}", _optionFile));
                // These defaults live only in memory until SaveOptions writes them.
                _options.Add("url", "https://orchestrator.example/KeFirmaOrchestrator");
                _options.Add("username", "");
                _options.Add("password", "");
                _options.Add("codicetablet", "");
                _options.Add("printer", "");
                _options.Add("zebra", "");
                _options.Add("outputfolder", "");
                _options.Add("autoclose", "0");
                _options.Add("openoutputfolder", "0");
                _options.Add("scalefactor", "1.0");
                _options.Add("sigstring", "`sig");
            }
        }

        //retuns a valid scale factor
        public double GetScaleFactor()
        {
            // For example, "1.5" gives 1.5, while "1,5" fails to parse under the invariant culture
            // and gives 1.0.
            double s;

            // The value is read culture-free, with '.' decimals. Any failure, NaN, infinity, zero
            // or a negative value falls back to 1.0.
            if (_options.ContainsKey("scalefactor")
                && double.TryParse(_options["scalefactor"], NumberStyles.Float, CultureInfo.InvariantCulture, out s) && !double.IsNaN(s) && !double.IsInfinity(s) && s > 0)
            {
                return s;
            }
            return 1.0;
        }

        /// <summary>
        /// Rewrites the whole file from the dictionary in its enumeration order. Each comment line
        /// is written verbatim, and each option as key=value.
        /// </summary>
        public void SaveOptions()
        {
            _logFile.WriteLog(KeFirmaLogLevels.Info, String.Format("Saving options to {0} ...", _optionFile));

            // The StreamWriter below also overwrites the file, so this first truncation only makes
            // the file empty before writing starts.
            File.WriteAllText(_optionFile, string.Empty);
            System.IO.StreamWriter writer = new System.IO.StreamWriter(_optionFile);
            int val;
            foreach (string prop in _options.Keys)
            {
                // No option key is numeric, so an integer key always means a stored comment line.
                if (Int32.TryParse(prop, out val))
                {
                    writer.WriteLine(_options[prop]); //keep file comments;
                }
                else
                {
                    string finalvalue = _options[prop];
                    string finalprop = prop;
                    //encrypt password
                    if (prop.Equals("password"))
                    {
                        // The in-memory value stays plaintext. Only the written line is encrypted
                        // and renamed to "pwd", which LoadOptionsFromFile decrypts back into
                        // "password".
                        finalvalue = LicenseSecurity.AESEncryptToBase64(_options[prop], _optionPasswordKey);
                        finalprop = "pwd";
                    }
                    writer.WriteLine(finalprop + "=" + finalvalue);
                }
            }
            writer.Close();
        }
       
        /// <summary>
        /// Sets _tempDirectoryPath to a tmp\ folder beside the assembly. It creates the folder, or
        /// deletes the files directly inside it, on each start. Subfolders are left alone.
        /// </summary>
        private void CheckTempDirectory()
        {
            _tempDirectoryPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\tmp\\";
            try
            {
                if (!Directory.Exists(_tempDirectoryPath))
                {
                    _logFile.WriteLog(KeFirmaLogLevels.Debug, "creating temp directory " + _tempDirectoryPath);
                    Directory.CreateDirectory(_tempDirectoryPath);
                }
                else
                {
                    // Leftover files from a previous run are removed here, so callers can treat
                    // the folder as empty at startup.
                    DirectoryInfo di = new DirectoryInfo(_tempDirectoryPath);

                    foreach (FileInfo file in di.EnumerateFiles())
                    {
                        file.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                _logFile.WriteLog(KeFirmaLogLevels.Fatal, ex.Message);
                // Any failure to create or clear the folder ends the process with exit code 1
                // after logging.
                System.Environment.Exit(1);
            }
        }

     

        /// <summary>
        /// The license text is valid only if ValidateLicenseKey returns non-empty XML that
        /// deserializes into KeFirmaLicense and whose cert field decodes from Base64.
        /// </summary>
        private void CheckLicense()
        {
            _logFile.WriteLog(KeFirmaLogLevels.Debug, "Reading license " + _licenseFilePath);
            if (File.Exists(_licenseFilePath))
            {
                string license = licenseRequester.ValidateLicenseKey(File.ReadAllText(_licenseFilePath));
               
                // An empty result from the validator means the license key was rejected.
                if (!"".Equals(license))
                {
                    try
                    {
                        var ser = new XmlSerializer(typeof(KeFirmaLicense));
                        using (TextReader reader = new StringReader(license))
                        {
                            // Any throw in this block, whether in deserialization or in Base64
                            // decoding, skips the rest and is logged as "Corrupted license".
                            KeFirmaLicense resultingLicense = (KeFirmaLicense)ser.Deserialize(reader);
                            _licSignCertificate = Convert.FromBase64String(resultingLicense.cert);
                            _licWacomLicenseCode = resultingLicense.wlic;
                            _licSignMode = resultingLicense.mode;
                            _licType = resultingLicense.type;
                            _logFile.WriteLog(KeFirmaLogLevels.Info, "Valid license found");
                            // Set only after every field above was assigned without an exception.
                            _licIsValid = true;
                        }
                    }
                    catch (Exception)
                    {
                        _logFile.WriteLog(KeFirmaLogLevels.Info, "Corrupted license");
                    }
                }
                else
                {
                    _logFile.WriteLog(KeFirmaLogLevels.Info, "Invalid license");
                }
            }
            else
            {
                _logFile.WriteLog(KeFirmaLogLevels.Info, _licenseFilePath + " not found");
            }
        }

        /// <summary>
        /// Returns a path with a trailing backslash when set, else "".
        /// </summary>
        public string GetOutputFolder()
        {
            if (_options.ContainsKey("outputfolder"))
            {
                return _options["outputfolder"];
            }
            else
            {
                return "";
            }
        }

        public string TempDirectoryPath()
        {
            return _tempDirectoryPath;
        }

        /// <summary>
        /// Like the other string options, the getter returns "" when the key is missing and the
        /// setter adds or replaces it. The value is saved only by SaveOptions.
        /// </summary>
        public string username
        {
            get
            {
                return _options.TryGetValue("username", out string value) ? value : "";
            }
            set
            {
                _options["username"] = value;
            }
        }

        /// <summary>
        /// Holds the plaintext password. Encryption happens only in SaveOptions.
        /// </summary>
        public string password
        {
            get
            {
                return _options.TryGetValue("password", out string value) ? value : "";
            }
            set
            {
                _options["password"] = value;
            }
        }
    
        public string codiceTablet
        {
            get
            {
                return _options.TryGetValue("codicetablet", out string value) ? value : "";
            }
            set
            {
                _options["codicetablet"] = value;
            }
        }

        public string URL
        {
            get
            {
                return _options.TryGetValue("url", out string value) ? value : "";
            }
            set
            {
                _options["url"] = value;
            }
        }

        public string zebra {
            get
            {
                return _options.TryGetValue("zebra", out string value) ? value : "";
            }
            set
            {
                _options["zebra"] = value;
            }
        }

        public string printer {
            get
            {
                return _options.TryGetValue("printer", out string value) ? value : "";
            }
            set
            {
                _options["printer"] = value;
            }
        }
        /// <summary>
        /// True only when the stored value is exactly "1". Values are trimmed on load, so " 1" in
        /// the file still counts. Any other value, such as "true", gives false.
        /// </summary>
        public bool autoclose
        {
            get
            {
                if (_options.ContainsKey("autoclose") && _options["autoclose"].Equals("1"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool openOutputFolder
        {
            get
            {
                if (_options.ContainsKey("openoutputfolder") && _options["openoutputfolder"].Equals("1"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// A license that validates but whose type is not "prod" still reports demo mode.
        /// </summary>
        public string GetLicenseInfo()
        {
            if (_licIsValid && _licType == "prod")
            {
                return "LICENSED - Sign Mode: " + _licSignMode;
            }
            else
            {
                return "DEMO MODE";
            }
        }

        /// <summary>
        /// Opaque black for a production license, opaque red otherwise, matching the GetLicenseInfo
        /// test.
        /// </summary>
        public SolidColorBrush GetLicenseLabelColor()
        {
            if (_licIsValid && _licType == "prod")
            {
                return new SolidColorBrush(Color.FromArgb(0xff, 0, 0, 0));
            }
            else
            {
                return new SolidColorBrush(Color.FromArgb(0xff, 0xff, 0, 0));
            }
        }

        /// <summary>
        /// Starts with the constructor's default and is replaced by the license's wlic value.
        /// </summary>
        private string _licWacomLicenseCode;
        private string _licSignMode;
        private string _lastOpenedFolder;
        private string _lastFolderFile;
        private string _licType;        
        /// <summary>
        /// Raw certificate bytes. They hold the constructor's built-in certificate unless a valid
        /// license supplies one.
        /// </summary>
        private byte[] _licSignCertificate;
        /// <summary>
        /// False until CheckLicense completes without error. Together with _licType it drives the
        /// label text and color.
        /// </summary>
        private bool _licIsValid;

        private string _licenseFilePath;
        private string _tempDirectoryPath;

        private LicenseRequester licenseRequester;

        public string GetSignatureMode()
        {
            return _licSignMode;
        }

        public string GetWacomLicense()
        {
            return _licWacomLicenseCode;
        }

        public byte[] GetSignCertificate()
        {
            return _licSignCertificate;
        }

        /// <summary>
        /// The setter writes kfrmlof.tmp at once, and the constructor reads it back at the next
        /// start. That file sits beside the assembly, not in tmp\, so the startup cleanup doesn't
        /// delete it.
        /// </summary>
        public string lastOpenedFolder {
            get {
                return _lastOpenedFolder;
            }
            set{
                _lastOpenedFolder = value;
                File.WriteAllText(_lastFolderFile,_lastOpenedFolder);
            }
        }

        /// <summary>
        /// Delegates to the same LicenseRequester instance that validated the license file.
        /// </summary>
        public string GetChallengeCode()
        {
            return licenseRequester.ChallengeCode();
        }

    }

    

   
}
