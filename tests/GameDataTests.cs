/*
 * Tests GameData's static state: switching game version and language, the name and limit lookups,
 * the level and slot checks, and the errors raised for a missing or malformed limits file.
 * GameData is shared by every test in the assembly, so each test first sets the version or
 * language it needs and then puts it back. ChangeToMHXWithLimits changes the current directory for
 * a moment, which only works because the assembly turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace MHX_Talisman_Editor.Tests
{
    public class GameDataTests
    {
        [Theory]
        [InlineData(GameData.GameVersion.MHXX, 10, 2, "麻痺", "Paralysis", "麻痹", "兵士の護石", "Pawn Talisman")]
        [InlineData(GameData.GameVersion.MHX, 7, 2, "麻痺", "Paralysis", "麻痹", "兵士の護石", "Pawn Talisman")]
        [InlineData(GameData.GameVersion.MH4G, 14, 10, "剛撃", "Brutality", "刚击", "兵士の護石", "Pawn Talisman")]
        public void VersionLoadsNamesAndLimitsAndLanguageCarriesThemOver(GameData.GameVersion version, int gradeCount, int skillID, string japanese, string english, string chinese, string japaneseGrade, string englishGrade)
        {
            // The language is set before the version so that the names load in Japanese, and the
            // finally block restores Japanese for later tests.
            GameData.ChangeLanguage(LanguageForm.Language.Japanese);
            GameData.ChangeVersion(version);
            try
            {
                Assert.Equal(gradeCount, GameData.Grades.Length);
                Assert.Equal(japaneseGrade, GameData.Grades[0]);
                Assert.Equal(japanese, GameData.GetSkillName(skillID));
                // There is one limit entry per grade, so this count matches the grade count: 10
                // for MHXX, 7 for MHX, 14 for MH4G.
                Assert.Equal(gradeCount, GameData.GetSkillLimits(skillID).Length);

                GameData.ChangeLanguage(LanguageForm.Language.English);
                Assert.Equal(english, GameData.GetSkillName(skillID));
                // UpdateSkillName and UpdateGrade convert a name from the language in use before
                // the last ChangeLanguage call into the current one.
                Assert.Equal(english, GameData.UpdateSkillName(japanese));
                Assert.Equal(englishGrade, GameData.UpdateGrade(japaneseGrade));
                // This returns the Japanese name even though English is now the current language.
                Assert.Equal(japanese, GameData.GetDefaultSkillName((byte)skillID));

                GameData.ChangeLanguage(LanguageForm.Language.Chinese);
                // The previous language is now English, so the English name is what gets
                // converted.
                Assert.Equal(chinese, GameData.UpdateSkillName(english));
                // Reverse lookup: the ID comes from a name in the current language.
                Assert.Equal(skillID, GameData.GetSkillID(chinese));
            }
            finally
            {
                GameData.ChangeLanguage(LanguageForm.Language.Japanese);
            }
        }

        [Fact]
        public void SkillAndSlotLimitsFollowRarity()
        {
            GameData.ChangeVersion(GameData.GameVersion.MHXX);

            // Skill 1 (poison): rarity 1 allows 1..5 as first skill and nothing as second;
            // rarity 3 allows -10..7 as second skill.
            Assert.True(GameData.IsSkillValid(1, 5, 1, true));
            Assert.False(GameData.IsSkillValid(1, 6, 1, true));
            // Level 0 fails as a first skill, because the first-skill range at rarity 1 starts at
            // 1.
            Assert.False(GameData.IsSkillValid(1, 0, 1, true));
            // As a second skill at rarity 1, only level 0 passes.
            Assert.True(GameData.IsSkillValid(1, 0, 1, false));
            Assert.False(GameData.IsSkillValid(1, 1, 1, false));
            Assert.True(GameData.IsSkillValid(1, -10, 3, false));
            Assert.True(GameData.IsSkillValid(1, 7, 3, false));
            Assert.False(GameData.IsSkillValid(1, 8, 3, false));
            Assert.False(GameData.IsSkillValid(1, -11, 3, false));
            // No second skill is always allowed.
            Assert.True(GameData.IsSkillValid(0, 0, 10, false));

            // The pairs fix the thresholds. 1 passes with 2, 2 fails with 2 but passes with 3, and
            // 3 fails with 4 but passes with 5.
            Assert.True(GameData.IsSlotsValid(1, 2));
            Assert.False(GameData.IsSlotsValid(2, 2));
            Assert.True(GameData.IsSlotsValid(2, 3));
            Assert.False(GameData.IsSlotsValid(3, 4));
            Assert.True(GameData.IsSlotsValid(3, 5));
        }

        /// <summary>
        /// Switches from MHXX to MHX inside a folder holding only the given MHX limits file (none
        /// when text is null), and returns what ChangeVersion threw.
        /// </summary>
        private static Exception ChangeToMHXWithLimits(string text)
        {
            // Starting from MHXX means the switch to MHX really reloads the data instead of
            // keeping what is already loaded.
            GameData.ChangeVersion(GameData.GameVersion.MHXX);
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            if (text != null) { File.WriteAllText(Path.Combine(folder, "skill_limits_mhx.txt"), text); }
            string currentFolder = Directory.GetCurrentDirectory();
            // ChangeVersion finds skill_limits_mhx.txt through the current directory, so the temp
            // folder decides whether the file exists and what it holds.
            Directory.SetCurrentDirectory(folder);
            try
            {
                // Record.Exception returns null if ChangeVersion throws nothing.
                return Record.Exception(() => GameData.ChangeVersion(GameData.GameVersion.MHX));
            }
            finally
            {
                // The old directory is restored before the delete, and MHXX is then reloaded from
                // the real files so later tests find valid data.
                Directory.SetCurrentDirectory(currentFolder);
                Directory.Delete(folder, true);
                GameData.ChangeVersion(GameData.GameVersion.MHXX);
            }
        }

        [Fact]
        public void BadSkillLimitFilesAreReported()
        {
            // The exception's FileName names the limits file that was looked for.
            Assert.Equal("skill_limits_mhx.txt", Assert.IsType<FileNotFoundException>(ChangeToMHXWithLimits(null)).FileName);

            // A line with no ':' separators gives STRING_SPLIT_ERROR, and FileName carries the
            // skill name rather than a path.
            FileLoadException split = Assert.IsType<FileLoadException>(ChangeToMHXWithLimits("1 = Poison 1 5 0 0\n"));
            Assert.Equal(new[] { "STRING_SPLIT_ERROR", "Poison" }, new[] { split.Message, split.FileName });

            // The comment line is skipped. The skill line has its separators, but its last group
            // has three numbers where the first has four, and that gives REGEX_SPLIT_ERROR.
            FileLoadException regex = Assert.IsType<FileLoadException>(ChangeToMHXWithLimits("# comment\n1 = Poison : 1 5 0 0 :  : 1 5 0 :\n"));
            Assert.Equal(new[] { "REGEX_SPLIT_ERROR", "Poison" }, new[] { regex.Message, regex.FileName });
        }
    }
}
