/*
 * Keeps a trial and registration state for the library in the Windows registry, as encrypted
 * values under ten CLSID keys, plus owner details under a Software key. register and isregister
 * walk the ten keys through reg, which reads or creates a "Version" subkey. istrial and
 * removetrial walk them through reggen, which reads or creates a "ProgID" value holding a
 * timestamp and a day count. Both helpers encrypt with SampleEnDecryptStrings, using the key's
 * last path segment as the password, and report through static counters that each public method
 * resets before its walk. getrk and createrk map the hive name at the start of a path string to
 * the matching Registry root.
 */
using System;
using Microsoft.Win32;

namespace MelraRex
{
    /// <summary>
    /// This class provides encapsulated methods for registering the MelraRex.dll and removing registration created by the setup. 
    /// </summary>
    public class Trial
    {
        /// <summary>
        /// Set to 1 by removetrial so that reggen writes a count of 0; no method here sets it back,
        /// so later istrial calls in the same process also write 0.
        /// </summary>
        private static int daysflag = 0;

        /// <summary>
        /// Shared with reg: regcounter counts keys that were missing, unreadable or held 0; regval
        /// is the number reg writes; regisval is the number parsed from the most recent key that
        /// decoded.
        /// </summary>
        private static int regcounter = 0, regval = 0, regisval = 0;

        /// <summary>
        /// Shared with reggen: regnew counts keys created fresh, regold counts keys that still had
        /// days left, and daysleft is the count computed for the most recent key that reached
        /// getcounter.
        /// </summary>
        private static int regnew = 0, regold = 0, daysleft = 0;

        /// <summary>
        /// This function checks if the MelraRex.dll is already registered by the setup. 
        /// </summary>
        /// <returns>If the call succeeds it returns <c>true</c> indicating that the MelraRex.dll is already registered, otherwise it returns <c>false</c>. </returns>
        public static bool register()
        {
            // regval 1 makes reg overwrite every existing Version value with 1 after reading it,
            // so a second call finds no zeros.
            regcounter = 0;
            regisval = 0;
            regval = 1;
            reg("HKEY_CLASSES_ROOT\\CLSID\\{5D7DEBC1-7B74-45b2-8684-B8B000EA3343}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{DE45657D-90C5-4b45-9941-4A24C02A2EB5}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{136B91EE-EF80-48e8-8A2B-6E4D997A13D8}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{F13F92C5-5B2B-4a4e-8ABA-6C124A50DCE5}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{D14669ED-8698-4cb2-B1E8-DBE5FAFE2088}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{33B84F40-CC7F-4c23-9981-22DCEC5FA28D}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{BAFD60E9-AFD6-4e00-84F3-AFE7E9AF7C7A}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{731558A3-1CE0-4312-92FF-9FCCDB5F4001}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{E0E98A57-B664-4fa7-895F-E445332440BC}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{42678924-B573-4be0-A170-1DBD21BBB009}");
            // True only when each of the ten keys was missing, unreadable or held 0; for example
            // nine keys holding 1 and one missing gives regcounter 1 and false.
            if (regcounter == 10)
                return true;
            else
                return false;
                        
        }

        /// <summary>
        ///  This function checks if the MelraRex.dll is registered. This may or may not be registered by the setup.
        /// </summary>
        /// <returns>If the call succeeds it returns <c>true</c> indicating that the MelraRex.dll is NOT registered,otherwise it returns <c>false</c>. </returns>
        public static bool isregister()
        {
             // regval 0 here means reg leaves existing values alone and writes 0 only into keys it
             // has to create.
             regcounter = 0;
            regval = 0;
            regisval = 0;
            reg("HKEY_CLASSES_ROOT\\CLSID\\{5D7DEBC1-7B74-45b2-8684-B8B000EA3343}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{DE45657D-90C5-4b45-9941-4A24C02A2EB5}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{136B91EE-EF80-48e8-8A2B-6E4D997A13D8}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{F13F92C5-5B2B-4a4e-8ABA-6C124A50DCE5}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{D14669ED-8698-4cb2-B1E8-DBE5FAFE2088}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{33B84F40-CC7F-4c23-9981-22DCEC5FA28D}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{BAFD60E9-AFD6-4e00-84F3-AFE7E9AF7C7A}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{731558A3-1CE0-4312-92FF-9FCCDB5F4001}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{E0E98A57-B664-4fa7-895F-E445332440BC}");
            reg("HKEY_CLASSES_ROOT\\CLSID\\{42678924-B573-4be0-A170-1DBD21BBB009}");
            // regisval is whatever the last decoded key held, or 0 if none decoded, so ten counted
            // keys ending on a 0 give false.
            if (regcounter == 10 && regisval == 0)
                return false;
            else
            {                
                // Otherwise true only when no key was counted, that is every key existed, decoded
                // and held a nonzero number; any mixture gives false.
                if (regcounter == 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Reads one marker and updates the shared counters; str is a full path made of a hive
        /// name, a backslash, then the subkey path.
        /// </summary>
        private static void reg(string str)
        {
            RegistryKey rootKey = null;
            string chstr, valstr;
            // chstr drops the hive name, e.g. "HKEY_CLASSES_ROOT\\CLSID\\{x}" gives "CLSID\\{x}",
            // which getrk and createrk open relative to the root.
            chstr = str.Substring(str.IndexOf('\\') + 1);
            rootKey = getrk(str, chstr);
            SampleEnDecryptStrings ds = new SampleEnDecryptStrings();
            // The last segment, the braced GUID text, is the password for both encryption and
            // decryption, so each key's value only decodes with its own path.
            string dstr = str.Substring(str.LastIndexOf('\\') + 1);

            try
            {
                // If the key or subkey is missing, rootKey or versionKey is null and the
                // dereference throws, sending control to the catch below just as a bad cipher text
                // or a non-number would.
                RegistryKey versionKey = rootKey.OpenSubKey("Version");
                valstr = (string)versionKey.GetValue("Value");
                valstr = ds.decryptString(valstr, dstr);
                regisval = Convert.ToInt32(valstr, 10);
                if (regisval == 0)
                    regcounter++;
                // Only register sets regval to 1; the rewrite comes after the count so the old
                // value still decides regcounter.
                if (regval == 1)
                {
                    RegistryKey versionKey1 = rootKey.CreateSubKey("Version");
                    valstr = "" + regval;
                    valstr = ds.encryptString(valstr, dstr);
                    versionKey1.SetValue("Value", valstr);
                }
                
            }
            catch (Exception)
            {
                
                // Any failure above, including a value that will not decrypt, recreates the key
                // and writes regval, and the key is counted as if it had held 0.
                rootKey = createrk(str, chstr);
                RegistryKey versionKey1 = rootKey.CreateSubKey("Version");
                valstr = "" + regval;
                valstr = ds.encryptString(valstr, dstr);
                versionKey1.SetValue("Value", valstr);
                regcounter++;
            }
            


        }

        /// <summary>
        /// This function checks the number of days left for the MelraRex.dll. 
        /// </summary>
        /// <returns>If the call succeeds it returns the number of days left otherwise it returns <c>0</c>. </returns>
        public static int istrial()
        {
            // Reset so the test below sees only this walk; daysleft then keeps the value from the
            // last key that reached getcounter.
            regnew = 0;
            regold = 0;
            daysleft = 0;
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{5D7DEBC1-7B74-45b2-8684-B8B000EA3343}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{DE45657D-90C5-4b45-9941-4A24C02A2EB5}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{136B91EE-EF80-48e8-8A2B-6E4D997A13D8}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{F13F92C5-5B2B-4a4e-8ABA-6C124A50DCE5}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{D14669ED-8698-4cb2-B1E8-DBE5FAFE2088}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{33B84F40-CC7F-4c23-9981-22DCEC5FA28D}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{BAFD60E9-AFD6-4e00-84F3-AFE7E9AF7C7A}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{731558A3-1CE0-4312-92FF-9FCCDB5F4001}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{E0E98A57-B664-4fa7-895F-E445332440BC}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{42678924-B573-4be0-A170-1DBD21BBB009}");
            // Only two cases give days: all ten keys created now, which starts a full 7, or all
            // ten existing with days remaining, which returns the last computed count; any mix,
            // for example one key deleted, returns 0.
            if ((regold == 0 && regnew == 10) || (regold == 10 && regnew == 0))
            {
                if (regnew == 10)
                    return 7;
                else
                    return daysleft;
            }
            else
                return 0;
        }

        /// <summary>
        ///  This function removes the registry entries created by the setup applications . 
        /// </summary>
        public static void removetrial()
        {
            // daysflag 1 makes reggen store 0 days in each existing key; keys that are missing are
            // still created fresh with 7.
            regnew = 0;
            regold = 0;
            daysleft = 0;
            daysflag = 1;
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{5D7DEBC1-7B74-45b2-8684-B8B000EA3343}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{DE45657D-90C5-4b45-9941-4A24C02A2EB5}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{136B91EE-EF80-48e8-8A2B-6E4D997A13D8}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{F13F92C5-5B2B-4a4e-8ABA-6C124A50DCE5}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{D14669ED-8698-4cb2-B1E8-DBE5FAFE2088}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{33B84F40-CC7F-4c23-9981-22DCEC5FA28D}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{BAFD60E9-AFD6-4e00-84F3-AFE7E9AF7C7A}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{731558A3-1CE0-4312-92FF-9FCCDB5F4001}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{E0E98A57-B664-4fa7-895F-E445332440BC}");
            reggen("HKEY_CLASSES_ROOT\\CLSID\\{42678924-B573-4be0-A170-1DBD21BBB009}");
        }

        /// <summary>
        /// Reads, recomputes and rewrites one trial marker, a string "hour minute second day month
        /// year count " with a trailing space as built by curdatetostr.
        /// </summary>
        private static void reggen(string str)
        {
            RegistryKey rootKey = null;
            string chstr, valstr;
            chstr = str.Substring(str.IndexOf('\\') + 1);
            rootKey = getrk(str, chstr);
            SampleEnDecryptStrings ds = new SampleEnDecryptStrings();
            string dstr = str.Substring(str.LastIndexOf('\\') + 1);

            try
            {
                RegistryKey pidKey = rootKey.OpenSubKey("ProgID");
                // This result is discarded; OpenSubKey returns null rather than throwing when the
                // subkey is missing, so the line does not decide the path taken.
                rootKey.OpenSubKey("InProcServer32");
                valstr = (string)pidKey.GetValue("Value");
                valstr = ds.decryptString(valstr, dstr);
                // Length-2 skips the trailing space, so this reads the last character of the
                // count; a stored "... 7 " yields 7 and "... 0 " yields 0, in which case the key
                // is left as is and counted in neither regold nor regnew.
                int flagval = Convert.ToInt32(valstr.Substring(valstr.Length - 2, 1));
                if (flagval == 0)
                {
                    return;

                }
                // daysflag forces 0 after the clamp, so removetrial writes an expired count into
                // every marker that reaches this point.
                daysleft = getcounter(valstr);
                if (daysleft <= 0)
                    daysleft = 0;
                if (daysflag == 1)
                    daysleft = 0;
                RegistryKey pidKet1 = rootKey.CreateSubKey("ProgID");
                // Cutting the last two characters removes the count digit and the space, keeping
                // the original timestamp; e.g. "h m s d M y 7 " with 4 days left becomes "h m s d
                // M y 4 ".
                string updstr = valstr.Substring(0, valstr.Length - 2);
                updstr = updstr + daysleft + " ";
                updstr = ds.encryptString(updstr, dstr);
                pidKet1.SetValue("Value", updstr);
                
                // Only keys with days left count toward regold; a key that just reached 0 is still
                // rewritten but not counted.
                if (daysleft == 0)
                    return;
                else
                regold++;

            }
            catch (Exception)
            {
                // A missing key, missing ProgID, undecodable value or bad parse, including one
                // thrown out of getcounter, lands here and starts a fresh 7-day marker stamped
                // with the current time.
                rootKey = createrk(str, chstr);
                RegistryKey pidKet1 = rootKey.CreateSubKey("ProgID");


                string tstr = curdatetostr(7);
                tstr = ds.encryptString(tstr, dstr);
                pidKet1.SetValue("Value", tstr);
                // The InProcServer32 subkey with an Apartment threading model is written alongside
                // the marker.
                RegistryKey inKey = rootKey.CreateSubKey("InProcServer32");
                inKey.SetValue("ThreadingModel", "Apartment");
                regnew++;

            }
        }

        /// <summary>
        /// Opens the subkey writable under the hive named before the first backslash; returns null
        /// when the subkey is missing or the hive name matches none of the five.
        /// </summary>
        private static RegistryKey getrk(string str, string temp)
        {
            if (str.Substring(0, str.IndexOf('\\')) == "HKEY_CLASSES_ROOT")
                return Registry.ClassesRoot.OpenSubKey(temp,true);
            if (str.Substring(0, str.IndexOf('\\')) == "HKEY_CURRENT_USER")
                return Registry.CurrentUser.OpenSubKey(temp,true);
            if (str.Substring(0, str.IndexOf('\\')) == "HKEY_LOCAL_MACHINE")
                return Registry.LocalMachine.OpenSubKey(temp,true);
            if (str.Substring(0, str.IndexOf('\\')) == "HKEY_USERS")
                return Registry.Users.OpenSubKey(temp,true);
            if (str.Substring(0, str.IndexOf('\\')) == "HKEY_CURRENT_CONFIG")
                return Registry.CurrentConfig.OpenSubKey(temp,true);
            return null;
        }

        /// <summary>
        /// Like getrk but CreateSubKey opens the subkey or creates it if absent; returns null only
        /// for an unknown hive name.
        /// </summary>
        private static RegistryKey createrk(string str, string temp)
        {
            if (str.Substring(0, str.IndexOf('\\')) == "HKEY_CLASSES_ROOT")
                return Registry.ClassesRoot.CreateSubKey(temp);
            if (str.Substring(0, str.IndexOf('\\')) == "HKEY_CURRENT_USER")
                return Registry.CurrentUser.CreateSubKey(temp);
            if (str.Substring(0, str.IndexOf('\\')) == "HKEY_LOCAL_MACHINE")
                return Registry.LocalMachine.CreateSubKey(temp);
            if (str.Substring(0, str.IndexOf('\\')) == "HKEY_USERS")
                return Registry.Users.CreateSubKey(temp);
            if (str.Substring(0, str.IndexOf('\\')) == "HKEY_CURRENT_CONFIG")
                return Registry.CurrentConfig.CreateSubKey(temp);
            return null;
        }

        /// <summary>
        /// Turns a stored marker into remaining days by comparing its day, month and year with
        /// today's; indexes 0 to 6 of each split hold hour, minute, second, day, month, year and
        /// count.
        /// </summary>
        private static int getcounter(string regstr)
        {

            string curstr = curdatetostr(0);
            // Both strings end in a space, so Split gives an eighth empty element that the loop
            // never reads.
            string[] parsed = curstr.Split(' ');
            string[] regparsed = regstr.Split(' ');
            int[] cd = new int[7], rd = new int[7];
            for (int i = 0; i <= 6; i++)
            {
                cd[i] = Convert.ToInt32(parsed[i]);
                rd[i] = Convert.ToInt32(regparsed[i]);
            }

            // The parsing and this constructor run before the try, so a malformed value throws out
            // to reggen rather than reaching the ArgumentException handler.
            DateTime rgd = new DateTime(rd[5], rd[4], rd[3], rd[0], rd[1], rd[2]);

            try
            {
                int tstr = rgd.CompareTo(DateTime.Now);
                // A stored time not earlier than now gives 0.
                if (tstr < 0)
                {
                    int val = Convert.ToInt32(rd[6]);
                    // Same month and year, later day: elapsed is the day difference; with count 7
                    // stored on day 10 and today day 13, 7 + 3 >= 7 gives 4 days left.
                    if (cd[3] > rd[3])
                    {
                        if (cd[4] == rd[4] && cd[5] == rd[5])
                        {
                            // A stored 4 with 3 days elapsed gives 7 and returns 4, while a stored
                            // 4 with 2 elapsed gives 6 and returns 0.
                            if (val + (cd[3] - rd[3]) >= 7)
                                return 7 - (cd[3] - rd[3]);
                            else
                                return 0;
                        }
                        else
                            return 0;

                    }
                    else if (cd[3] < rd[3])
                    {
                        // Handles only the following month, including December to January of the
                        // next year; a gap of two or more months gives 0.
                        if ((cd[4] == (rd[4] + 1) && cd[5] == rd[5]) || (cd[4] == 1 && rd[4] == 12 && cd[5] == rd[5] + 1))
                        {
                            if (rd[4] == 2)
                            {
                                // Gregorian leap test on the stored year; for February elapsed is
                                // 29 or 28 minus the stored day plus today's day.
                                if ((((rd[5] % 4 == 0) && (rd[5] % 100 != 0))) || ((rd[5] % 4 == 0) && (rd[5] % 400 == 0)))
                                {
                                    if (val + (29 - rd[3] + cd[3]) >= 7)
                                        return 7 - (29 - rd[3] + cd[3]);
                                    else
                                        return 0;
                                }
                                else
                                {
                                    if (val + (28 - rd[3] + cd[3]) >= 7)
                                        return 7 - (28 - rd[3] + cd[3]);
                                    else
                                        return 0;
                                }
                            }
                            else if (rd[4] == 4 || rd[4] == 6 || rd[4] == 9 || rd[4] == 11)
                            {
                                // Thirty-day months: stored day 29 and today day 2 gives elapsed
                                // 30 - 29 + 2 = 3, so a stored 7 returns 4.
                                if (val + (30 - rd[3] + cd[3]) >= 7)
                                    return 7 - (30 - rd[3] + cd[3]);
                                else
                                    return 0;
                            }
                            else
                            {
                                if (val + (31 - rd[3] + cd[3]) >= 7)
                                    return 7 - (31 - rd[3] + cd[3]);
                                else
                                    return 0;
                            }
                           
                        }
                        else
                            return 0;
                    }
                    else
                    {
                        // Reached whenever the day numbers are equal, whatever the month or year;
                        // only an untouched count of 7 keeps the full 7.
                        if (val == 7)
                            return 7;
                        else
                            return 0;
                    }
                }
                else
                    return 0;

            }
            catch (ArgumentException)
            {
                // Catches ArgumentException from the comparison block and reports 0 days.
                return 0;
            }
        }

        /// <summary>
        /// Builds "hour minute second day month year count " from the current local time; the
        /// trailing space is needed because reggen cuts the last two characters to replace the
        /// count.
        /// </summary>
        private static string curdatetostr(int count)
        {
            DateTime currentday = DateTime.Now;
            int hourval = currentday.Hour;
            int minval = currentday.Minute;
            int secval = currentday.Second;
            int dayval = currentday.Day;
            int monval = currentday.Month;
            int yearval = currentday.Year;
            string str;
            str = hourval+ " " + minval+ " " + secval+ " " + dayval+ " " + monval+ " " + yearval+ " " + count + " ";
            
            return str;

        }

        /// <summary>
        /// This function retrieves the Owner name of  MelraRex.dll. The name is stored in the registry.
        /// </summary>
        /// <param name="name">The owner name of the MelraRex.dll </param>
        /// <returns>If the call succeeds it returns the name of the owner, otherwise it returns a blank string. </returns>
        public static string getName(string name)
        {
            RegistryKey rootKey = null;
            string str, chstr;
            // Owner data lives under Software\MelraRex in HKEY_CLASSES_ROOT, shared by getName,
            // Save, GetNOE and GetRegInfo.
            str = "HKEY_CLASSES_ROOT\\Software\\MelraRex";
            chstr = str.Substring(str.IndexOf('\\') + 1);
            rootKey = getrk(str, chstr);
            // A non-empty name, and also null since it differs from "", is written as the new
            // Owner and returned without reading the old one.
            if (name != "")
            {
                rootKey = createrk(str, chstr);
                RegistryKey ownerKey = rootKey.CreateSubKey("Owner");
                ownerKey.SetValue("Value", name);
                return name;
            }

            try
            {
                // A missing MelraRex key or Owner subkey leaves a null to dereference, and the
                // catch takes over.
                RegistryKey ownerKey = rootKey.OpenSubKey("Owner");
                string namestr = (string)ownerKey.GetValue("Value");
                return namestr;
            }
            catch (Exception)
            {
                // With an empty name, a failed read creates the Owner subkey and stores the empty
                // string, which is returned.
                rootKey = createrk(str, chstr);
                RegistryKey ownerKey = rootKey.CreateSubKey("Owner");
                ownerKey.SetValue("Value", name);
                return name;

            }
        }

        /// <summary>
        /// This function registers the details of the owner of  MelraRex.dll. 
        /// </summary>
        /// <param name="name"> The name fo the owner.</param>
        ///  <param name="org" >The organization of the owner.</param>
        /// <param name="email">The e-mail address of the owner.</param>
        /// <param name="regno">The Register number assigned to the owner.</param>
        public static void Save(string name, string org, string email, string regno)
        {
            RegistryKey rootKey = null;
            string str, chstr;
            str = "HKEY_CLASSES_ROOT\\Software\\MelraRex";
            chstr = str.Substring(str.IndexOf('\\') + 1);
            // createrk opens the key or creates it, so Save works on a first run; each field goes
            // into its own subkey's "Value".
            rootKey = createrk(str, chstr);
            RegistryKey Key = rootKey.CreateSubKey("Name");
            Key.SetValue("Value", name);
            Key = rootKey.CreateSubKey("Org");
            Key.SetValue("Value", org);
            Key = rootKey.CreateSubKey("EMail");
            Key.SetValue("Value", email);
            Key = rootKey.CreateSubKey("Regno");
            Key.SetValue("Value", regno);
        }

        /// <summary>
        /// This function reads the registry and returns the details about the owner of the MelraRex.dll .The details obtained will be in the format (Name Org E-mailaddress). 
        /// </summary>
        public static string GetNOE()
        {
            RegistryKey rootKey = null;
            string str, chstr;
            str = "HKEY_CLASSES_ROOT\\Software\\MelraRex";
            chstr = str.Substring(str.IndexOf('\\') + 1);
            rootKey = getrk(str, chstr);
            // Joins name, organization and e-mail with single spaces, leaving out Regno; a missing
            // value becomes an empty piece, while a missing key or subkey makes the whole result
            // "".
            try
            {
                RegistryKey Key = rootKey.OpenSubKey("Name");
                string name = (string)Key.GetValue("Value");
                Key = rootKey.OpenSubKey("Org");
                string org = (string)Key.GetValue("Value");
                Key = rootKey.OpenSubKey("EMail");
                string email = (string)Key.GetValue("Value");
                str = name + " " + org + " " + email;
                return str;
            }
            catch (Exception)
            {
                return "";
            }

        }

        /// <summary>
        ///This function reads the registry and retrieves the details about the owner of the MelraRex.dll . 
        /// </summary>
        /// <param name="name">The name fo the owner.</param>
        ///  <param name="org" >The organization of the owner.</param>
        /// <param name="email">The e-mail address of the owner.</param>
        
        public static string GetRegInfo(ref string name, ref string org, ref string email)
        {
            RegistryKey rootKey = null;
            string str, chstr;
            str = "HKEY_CLASSES_ROOT\\Software\\MelraRex";
            chstr = str.Substring(str.IndexOf('\\') + 1);
            rootKey = getrk(str, chstr);
            // Fields are assigned in order, so a failure partway leaves the earlier ref arguments
            // updated and the later ones as the caller passed them.
            try
            {
                RegistryKey Key = rootKey.OpenSubKey("Name");
                name = (string)Key.GetValue("Value");
                Key = rootKey.OpenSubKey("Org");
                org = (string)Key.GetValue("Value");
                Key = rootKey.OpenSubKey("EMail");
                email = (string)Key.GetValue("Value");
            }
            catch (Exception)
            {
               
            }
            // The return value is the empty string on every path; results come back only through
            // the ref parameters.
            return "";

        }



    }
}
