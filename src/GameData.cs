/*
 * Keeps the editor's shared game data: a skill table and alchemy grades for each edition, skill
 * level limits read from a text file, and grade and skill names read from resource managers.
 * ChangeVersion picks an edition, loads its limits file and its Japanese names as defaults, then
 * LoadGameLabels loads the names for the current language. ChangeLanguage copies the current grade
 * list and name-to-ID map before reloading, so UpdateGrade and UpdateSkillName can turn text shown
 * in the old language into the new one. All state is static and shared, and lookups need a prior
 * ChangeVersion.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

namespace MHX_Talisman_Editor
{
    /// <summary>
    /// Static, which also lets it hold the GetDescription extension method for enums.
    /// </summary>
    public static class GameData
    {
        #region Game Constants

        /// <summary>
        /// Each row holds up to ten skill IDs, with zeros padding short rows; skill names are read
        /// from ID 1 upward, so 0 never has a name. Exposed through SkillTable once MHXX is chosen.
        /// </summary>
        public static readonly int[,] MHXXSkillTable = new int[,]
        {
            {77,70,71,91,87,88,33,27,28,29},
            {30,31,90,98,99,93,94,95,32,106},
            {107,73,74,72,11,12,75,101,100,96},
            {108,38,0,0,0,0,0,0,0,0},
            {36,35,34,41,40,37,39,0,0,0},
            {45,67,65,46,47,48,49,50,52,53},
            {54,55,56,57,58,59,60,62,63,64},
            {66,51,68,61,69,0,0,0,0,0},
            {118,115,42,82,83,103,85,86,102,84},
            {116,0,0,0,0,0,0,0,0,0},
            {18,19,20,21,22,23,24,25,0,0},
            {1,2,3,4,14,5,6,7,13,26},
            {16,15,17,8,0,0,0,0,0,0},
            {89,92,117,120,119,122,123,125,130,128},
            {129,126,124,127,0,0,0,0,0,0},
            {79,9,10,78,80,121,131,134,132,133},
            {135,136,137,112,111,114,113,104,105,0},
            {138,139,140,141,180,142,143,0,0,0},
            {145,144,148,146,147,152,154,153,151,149},
            {150,155,0,0,0,0,0,0,0,0},
            {43,44,76,81,97,109,110,156,157,158},
            {159,160,161,162,163,164,165,166,167,168},
            {169,170,171,172,173,174,175,176,177,178},
            {179,181,182,183,184,185,186,187,188,189},
            {190,191,192,193,194,195,196,197,198,199},
            {200,201,202,204,205,0,0,0,0,0}
        };

        /// <summary>
        /// Indexed by rarity - 1, so ten entries cover rarity 1 to 10.
        /// </summary>
        private static readonly byte[] MHXX_ALCHEMY_GRADES = { 97, 97, 98, 98, 99, 99, 99, 100, 100, 100 };

        public static readonly int[,] MHXSkillTable = new int[,]
        {
            {74,68,69,87,83,84,33,27,28,29},
            {30,31,86,93,94,89,90,91,32,101},
            {102,71,72,70,11,12,73,96,95,92},
            {103,38,0,0,0,0,0,0,0,0},
            {36,35,34,41,40,37,39,0,0,0},
            {43,65,63,44,45,46,47,48,50,51},
            {52,53,54,55,56,57,58,60,61,62},
            {64,49,66,59,67,0,0,0,0,0},
            {111,108,42,78,79,98,81,82,97,80},
            {109,0,0,0,0,0,0,0,0,0},
            {18,19,20,21,22,23,24,25,0,0},
            {1,2,3,4,14,5,6,7,13,26},
            {16,15,17,8,0,0,0,0,0,0},
            {85,88,110,113,112,115,116,118,123,121},
            {122,119,117,120,0,0,0,0,0,0},
            {76,9,10,75,77,114,124,127,125,126},
            {128,129,130,105,104,107,106,99,100,0},
            {131,132,133,134,147,0,0,0,0,0},
            {136,135,139,137,138,143,145,144,142,140},
            {141,146,0,0,0,0,0,0,0,0}
        };

        /// <summary>
        /// Seven entries, so rarity 8 or higher throws IndexOutOfRangeException in GetAlchemyGrade.
        /// </summary>
        private static readonly byte[] MHX_ALCHEMY_GRADES = { 69, 69, 70, 70, 71, 71, 71 };

        /// <summary>
        /// MH4G has no alchemy grade array, and GetAlchemyGrade throws for it.
        /// </summary>
        public static readonly int[,] MH4GSkillTable = new int[,]
        {
            {53,37,29,50,61,54,48,79,80,81},
            {82,83,38,46,96,25,26,55,17,84},
            {5,129,13,10,11,14,131,130,0,0},
            {42,19,45,21,20,18,2,8,0,0},
            {22,57,24,23,78,58,59,60,64,65},
            {66,67,68,69,70,71,72,73,74,75},
            {76,77,3,132,0,0,0,0,0,0},
            {111,113,52,39,51,125,43,44,127,56},
            {27,5,7,13,8,12,0,0,0,0},
            {31,32,40,85,86,87,88,89,9,0},
            {118,119,120,121,122,62,41,101,123,124},
            {30,6,4,128,9,135,136,0,0,0},
            {95,47,93,94,63,98,102,97,116,103},
            {104,11,14,133,134,0,0,0,0,0},
            {99,106,107,49,100,114,33,90,112,117},
            {28,35,34,36,92,91,115,105,126,109},
            {110,7,16,108,12,15,0,0,0,0},
            {2,3,5,4,7,13,8,10,16,11},
            {9,108,12,15,14,142,143,137,141,140},
            {139,144,138,0,0,0,0,0,0,0}
        };

        #endregion

        #region Public Enums

        /// <summary>
        /// NONE means no edition is loaded; the Description texts are read by GetDescription.
        /// </summary>
        public enum GameVersion
        {
            [Description("None")]
            NONE,
            [Description("MHXX")]
            MHXX,
            [Description("MHX/MXGen")]
            MHX,
            [Description("MH4G/MH4U")]
            MH4G
        }

        #endregion

        #region Constant Strings

        /// <summary>
        /// The index equals the slot count, from 0 to 3.
        /// </summary>
        private static readonly string[] SLOTS = { "---", "O--", "OO-", "OOO" };

        #endregion

        #region Properties

        public static GameVersion Version { get; private set; }
        public static string DefaultFilename { get; private set; }
        /// <summary>
        /// Japanese by default, so ChangeLanguage(Japanese) returns early until another language
        /// has been chosen.
        /// </summary>
        public static LanguageForm.Language Language { get; private set; } = LanguageForm.Language.Japanese;
        /// <summary>
        /// Null until the first ChangeVersion, and ChangeLanguage copies it, so that copy needs a
        /// loaded edition.
        /// </summary>
        public static string[] Grades { get; private set; }
        public static string[] Slots { get; private set; } = SLOTS;
        /// <summary>
        /// Null until ChangeVersion picks an edition.
        /// </summary>
        public static int[,] SkillTable { get; private set; }

        #endregion

        #region Fields

        /// <summary>
        /// One dictionary per rarity (index rarity - 1), mapping skill ID to {first-skill min,
        /// first-skill max, second-skill min, second-skill max}.
        /// </summary>
        private static List<Dictionary<byte, int[]>> _AllSkillLimits = new List<Dictionary<byte, int[]>>();
        private static Dictionary<byte, string> _SkillNameLookup = new Dictionary<byte, string>();
        private static Dictionary<string, byte> _SkillIDLookup = new Dictionary<string, byte>();

        /// <summary>
        /// Always filled from the Japanese resources of the current edition, whatever the display
        /// language.
        /// </summary>
        private static List<string> _DefaultGradeList = new List<string>();
        private static Dictionary<byte, string> _DefaultSkillNameLookup = new Dictionary<byte, string>();

        /// <summary>
        /// Null until the first ChangeLanguage, so UpdateGrade and UpdateSkillName throw before
        /// that.
        /// </summary>
        private static List<string> _PreviousGradeList = null;
        private static Dictionary<string, byte> _PreviousSkillIDLookup = null;

        #endregion

        /// <summary>
        /// Returns null when the value is not a named member or has no Description attribute; for
        /// example, GameVersion.MHX gives "MHX/MXGen".
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            Type type = value.GetType();
            string name = Enum.GetName(type, value);

            if (name != null)
            {
                FieldInfo field = type.GetField(name);

                if (field != null)
                {
                    return (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute)?.Description;
                }
            }

            return null;
        }

        public static void ChangeVersion(GameVersion newVersion)
        {
            if (newVersion == Version)
            {
                return;
            }

            // NONE until the new edition has loaded, so a call after a failed load loads it again.
            Version = GameVersion.NONE;

            ResourceManager rm = null;

            switch (newVersion)
            {
                case GameVersion.MHXX:
                    DefaultFilename = "system";
                    SkillTable = MHXXSkillTable;
                    // Throws before Version is set if the file is missing, though DefaultFilename
                    // and SkillTable have already switched.
                    LoadSkillLimits("skill_limits_mhxx.txt");
                    rm = DataMHXX_ja.ResourceManager;
                    break;
                case GameVersion.MHX:
                    DefaultFilename = "system";
                    SkillTable = MHXSkillTable;
                    LoadSkillLimits("skill_limits_mhx.txt");
                    rm = DataMHX_ja.ResourceManager;
                    break;
                case GameVersion.MH4G:
                    DefaultFilename = "user1";
                    SkillTable = MH4GSkillTable;
                    LoadSkillLimits("skill_limits_mh4g.txt");
                    rm = DataMH4G_ja.ResourceManager;
                    break;
                // NONE comes here, so an edition can't be unloaded through this method.
                default:
                    throw new NotImplementedException();
            }

            // Set before LoadGameLabels, which picks its resource manager by Version.
            Version = newVersion;
            _DefaultGradeList = LoadGrades(rm);
            // The defaults get only a name map, so null is passed for the ID map.
            InitializeSkillLookups(rm, _DefaultSkillNameLookup, null);
            LoadGameLabels();
        }

        public static void ChangeLanguage(LanguageForm.Language newLanguage)
        {
            if (newLanguage == Language)
            {
                return;
            }

            Language = newLanguage;
            // Copied before LoadGameLabels replaces Grades and clears _SkillIDLookup in place,
            // which would otherwise erase the old-language names.
            _PreviousGradeList = new List<string>(Grades);
            _PreviousSkillIDLookup = new Dictionary<string, byte>(_SkillIDLookup);

            LoadGameLabels();
        }

        /// <summary>
        /// Rarity is 1-based: MHX rarity 7 reads index 6, the last entry, and rarity 0 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static byte GetAlchemyGrade(int rarity)
        {
            switch (Version)
            {
                case GameVersion.MHXX:
                    return MHXX_ALCHEMY_GRADES[rarity - 1];
                case GameVersion.MHX:
                    return MHX_ALCHEMY_GRADES[rarity - 1];
                case GameVersion.MH4G:
                    throw new NotImplementedException();
                default:
                    throw new NotImplementedException();
            }
        }

        public static byte GetSkillID(string skillName)
        {
            // Looks the name up in the current language and throws KeyNotFoundException if it is
            // not there.
            return _SkillIDLookup[skillName];
        }

        public static bool IsSkillValid(int skillID, int skillLevel, int rarity, bool isFirstSkill)
        {
            // Convert.ToByte throws OverflowException for IDs outside 0–255, and an ID missing for
            // that rarity throws KeyNotFoundException.
            int[] limit = _AllSkillLimits[rarity - 1][Convert.ToByte(skillID)];

            // A first skill must also be above 0, while a second skill only needs to fall in
            // limit[2]..limit[3]; with limits {1,10,-5,5}, level -3 passes as a second skill but
            // fails as a first.
            return isFirstSkill ? (skillLevel >= limit[0] && 
                                   skillLevel <= limit[1] && 
                                   skillLevel > 0) : 
                                  (skillLevel >= limit[2] && 
                                   skillLevel <= limit[3]);
        }

        public static bool IsSlotsValid(int slots, int rarity)
        {
            // Rarity 5 and up accepts any count, rarity 3–4 up to two slots, and lower rarities at
            // most one; for example, rarity 4 with 3 slots falls through and fails.
            if (rarity >= 5 || (rarity >= 3 && slots <= 2))
            {
                return true;
            }

            return slots <= 1;
        }

        public static int[][] GetSkillLimits(int skillID)
        {
            return GetSkillLimits(Convert.ToByte(skillID));
        }

        public static int[][] GetSkillLimits(byte skillID)
        {
            // One limit array per rarity, in rarity order; throws KeyNotFoundException if any
            // rarity has no entry for the ID.
            return _AllSkillLimits.Select(x => x[skillID]).ToArray();
        }

        public static string GetSkillName(int skillID)
        {
            return GetSkillName(Convert.ToByte(skillID));
        }

        public static string GetSkillName(byte skillID)
        {
            // Name in the current language; throws KeyNotFoundException for an ID without a name.
            return _SkillNameLookup[skillID];
        }

        public static string GetDefaultGrade(int rarity)
        {
            // Japanese grade name for a 1-based rarity.
            return _DefaultGradeList[rarity - 1];
        }

        public static string GetDefaultSkillName(byte skillID)
        {
            return _DefaultSkillNameLookup[skillID];
        }

        public static string UpdateGrade(string oldGrade)
        {
            // Maps by position, so it relies on both languages listing grades in the same order; a
            // grade not in the old list gives index -1 and throws.
            return Grades[_PreviousGradeList.IndexOf(oldGrade)];
        }

        public static string UpdateSkillName(string oldSkillName)
        {
            // Old-language name to ID, then ID to current-language name.
            return GetSkillName(_PreviousSkillIDLookup[oldSkillName]);
        }

        /// <summary>
        /// Each line reads "ID = Name" followed by colon-separated fields, one per rarity, each
        /// holding four integers or left blank; for example, "12 = Attack : 1 5 0 3 :: 2 6 0 4"
        /// gives rarity 1 {1,5,0,3}, rarity 2 the same array, and rarity 3 {2,6,0,4}.
        /// </summary>
        private static void LoadSkillLimits(string filename)
        {
            // A relative name is resolved against the current working directory.
            if (!File.Exists(filename))
            {
                throw new FileNotFoundException("", filename);
            }

            // Cleared before parsing, so an exception partway through leaves only the rarities and
            // skills read so far.
            _AllSkillLimits.Clear();

            using (StreamReader sr = new StreamReader(filename))
            {
                Regex rxGradeRegex = new Regex(@"\d+\s*=\s*\w+");
                Regex rxNumberRegex = new Regex(@"-?[0-9]+");

                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();

                    // Lines without an "ID = word" header, such as blank or comment lines, are
                    // skipped.
                    if (rxGradeRegex.Match(line).Success)
                    {
                        int skillID = int.Parse(Regex.Match(line, @"\d+").Value);
                        string skillName = Regex.Match(line, @"(?<=\=\s*)\w+").Value;
                        // Removing the header leaves grades[0] holding whatever precedes the first
                        // colon, which the loop below starts past.
                        line = line.Replace(rxGradeRegex.Match(line).Value, string.Empty);

                        string[] grades = line.Split(':');

                        // A header with no colon has no rarity fields.
                        if (grades.Length == 1)
                        {
                            throw new FileLoadException("STRING_SPLIT_ERROR", skillName);
                        }

                        // Stays all zeros if the first rarity field is blank.
                        int[] skillLimit = new int[4];

                        for (int i = 1; i < grades.Length; i++)
                        {
                            // Rarity dictionaries are created on demand, so their count matches
                            // the widest line read.
                            if (_AllSkillLimits.Count < i)
                            {
                                _AllSkillLimits.Add(new Dictionary<byte, int[]>());
                            }

                            // A blank field keeps the previous array, and that same instance is
                            // stored for both rarities.
                            if (!string.IsNullOrWhiteSpace(grades[i]))
                            {
                                MatchCollection mc = rxNumberRegex.Matches(grades[i]);

                                // Exactly four integers, which may be negative, are required per
                                // field.
                                if (mc.Count != 4)
                                {
                                    throw new FileLoadException("REGEX_SPLIT_ERROR", skillName);
                                }

                                skillLimit = mc.Cast<Match>().Select(x => int.Parse(x.Value)).ToArray();
                            }

                            // Add throws on a duplicate skill ID within a rarity, and IDs above
                            // 255 fail the byte conversion.
                            _AllSkillLimits[i - 1].Add(Convert.ToByte(skillID), skillLimit);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The resource manager is chosen by both Language and Version; with Version NONE it stays
        /// null and LoadGrades fails, so an edition must be loaded first.
        /// </summary>
        private static void LoadGameLabels()
        {
            ResourceManager rm = null;

            switch(Language)
            {
                case LanguageForm.Language.English:
                    switch (Version)
                    {
                        case GameVersion.MHXX:
                            rm = DataMHXX_en.ResourceManager;
                            break;
                        case GameVersion.MHX:
                            rm = DataMHX_en.ResourceManager;
                            break;
                        case GameVersion.MH4G:
                            rm = DataMH4G_en.ResourceManager;
                            break;
                    }
                    break;
                case LanguageForm.Language.Japanese:
                    switch (Version)
                    {
                        case GameVersion.MHXX:
                            rm = DataMHXX_ja.ResourceManager;
                            break;
                        case GameVersion.MHX:
                            rm = DataMHX_ja.ResourceManager;
                            break;
                        case GameVersion.MH4G:
                            rm = DataMH4G_ja.ResourceManager;
                            break;
                    }
                    break;
                case LanguageForm.Language.Chinese:
                    switch (Version)
                    {
                        case GameVersion.MHXX:
                            rm = DataMHXX_zh.ResourceManager;
                            break;
                        case GameVersion.MHX:
                            rm = DataMHX_zh.ResourceManager;
                            break;
                        case GameVersion.MH4G:
                            rm = DataMH4G_zh.ResourceManager;
                            break;
                    }
                    break;
            }

            Grades = LoadGrades(rm).ToArray();
            // Clears and refills the shared dictionaries in place rather than replacing them.
            InitializeSkillLookups(rm, _SkillNameLookup, _SkillIDLookup);
        }

        /// <summary>
        /// Reads rare1, rare2, … until the first missing key, so list index rarity - 1 holds that
        /// rarity's name and a gap in the numbering ends the list.
        /// </summary>
        private static List<string> LoadGrades(ResourceManager rm)
        {
            int i = 1;
            List<string> grades = new List<string>();

            while (true)
            {
                string grade = rm.GetString($"rare{i}");

                if (grade == null)
                {
                    break;
                }

                grades.Add(grade);
                i++;
            }

            return grades;
        }

        /// <summary>
        /// Reads skill1 upward until a key is missing, so each ID is its resource number; a null
        /// dictionary is skipped, and the ID map's Add throws if two skills share a name.
        /// </summary>
        private static void InitializeSkillLookups(ResourceManager rm, Dictionary<byte, string> skillNameLookup, Dictionary<string, byte> skillIDLookup)
        {
            // clear any existing lookups
            skillNameLookup?.Clear();
            skillIDLookup?.Clear();

            // loop through based on id
            int i = 1;

            while (true)
            {
                string skillName = rm.GetString($"skill{i}");
                byte skillID = Convert.ToByte(i);

                if (skillName == null)
                {
                    break;
                }

                // add to the lookups if not null
                skillNameLookup?.Add(skillID, skillName);
                skillIDLookup?.Add(skillName, skillID);

                i++;
            }
        }
    }
}
