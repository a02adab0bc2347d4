/*
 * Reads and rewrites talisman entries in an unencrypted save that holds three character slots. The
 * constructor reads three 32-bit slot offsets from the header and rejects the save if any falls
 * outside the data. GetCharacterNames reads a name at the start of each slot. GetTalismanList and
 * UpdateTalismanList find the chosen character's equipment table at that slot offset plus a fixed
 * distance. Edits go straight into SaveData, and FillEquipmentBuffer and ParseTalisman must agree
 * on the byte layout of an entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;

namespace MHX_Talisman_Editor
{
    /// <summary>
    /// Parses MHX save data.
    /// </summary>
    public class MHXBinaryParser : BinaryParser
    {
        #region Constants

        /// <summary>
        /// Distance from the start of a character slot to its equipment table; 1400 entries of 36
        /// bytes make the table 50400 bytes long.
        /// </summary>
        private const int EQUIPMENT_OFFSET = 18023;
        private const int MAX_EQUIPMENT_COUNT = 1400;
        /// <summary>
        /// Names are decoded as UTF-8 from these 32 bytes, and trailing zero bytes remain in the
        /// string as NUL characters.
        /// </summary>
        private const int CHARACTER_NAME_BUFFER_SIZE = 32;
        private const int EQUIPMENT_BUFFER_SIZE = 36;
        /// <summary>
        /// Header positions of the three slot offsets, one 4-byte value each.
        /// </summary>
        private readonly int[] CHARACTER_OFFSET_OFFSETS = new int[] { 0x10, 0x14, 0x18 };

        #endregion

        #region Fields

        /// <summary>
        /// Start of each character slot in SaveData, filled by ParseCharacterOffsets during
        /// construction; it is indexed by (int)player, so only 0, 1 and 2 are valid.
        /// </summary>
        private int[] _CharacterOffsets = new int[3];

        #endregion

        #region Constructors

        public MHXBinaryParser(byte[] saveData)
        {
            SaveData = saveData;
            ParseCharacterOffsets();
            // Each offset must lie in [0, Length); a negative or too-large value throws
            // ArgumentException before any other method can run.
            if (_CharacterOffsets.Any(x => x < 0 || x >= saveData.Length))
            {
                throw new ArgumentException("CORRUPT_SAVE");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// GetCharacterNames
        /// </summary>
        /// <returns>string[]</returns>
        public override string[] GetCharacterNames()
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(SaveData));

            // Read character names
            string[] names = new string[3];
            // One buffer serves all three reads; each name is decoded before the next read fills
            // the buffer again.
            byte[] nameBuffer = new byte[CHARACTER_NAME_BUFFER_SIZE];
            for (int i = 0; i < 3; i++)
            {
                reader.BaseStream.Seek(_CharacterOffsets[i], SeekOrigin.Begin);
                names[i] = Encoding.UTF8.GetString(ReadBytes(reader, nameBuffer, false));
            }

            return names;
        }

        /// <summary>
        /// GetTalismanList
        /// </summary>
        /// <param name="player"></param>
        /// <returns>List - Talisman</returns>
        public override List<Talisman> GetTalismanList(Character player)
        {
            // Entry i is read at slot offset + 18023 + 36 × i. Example: a slot starting at 4096
            // puts entry 2 at 4096 + 18023 + 72 = 22191.
            using (BinaryReader reader = new BinaryReader(new MemoryStream(SaveData)))
            {
                // Jump to equipment offset
                reader.BaseStream.Seek(_CharacterOffsets[(int)player] + EQUIPMENT_OFFSET, SeekOrigin.Begin);

                // Parse equipment
                List<Talisman> talismans = new List<Talisman>();
                for (int i = 0; i < MAX_EQUIPMENT_COUNT; i++)
                {
                    // Read Equipment Entry
                    byte[] equipment = new byte[EQUIPMENT_BUFFER_SIZE];
                    equipment = ReadBytes(reader, equipment, false);

                    // Type byte 0x06 marks a talisman; other entries are not returned.
                    if (equipment[0] == 0x06) // Talisman
                    {
                        // Add Parsed Talisman
                        talismans.Add(ParseTalisman(i, equipment));
                    }
                }

                // Return Talisman List
                return talismans;
            }
        }

        /// <summary>
        /// UpdateTalismanList
        /// </summary>
        /// <param name="player"></param>
        /// <param name="existingEntries"></param>
        /// <param name="newEntries"></param>
        /// <returns>UpdateReport</returns>
        public override UpdateReport UpdateTalismanList(Character player, List<Talisman> existingEntries,
            List<Talisman> newEntries)
        {
            // Stats
            int skippedEntries = 0;
            int totalEntries = 0;
            int leftEmptyEntries = 0;
            int usedEmptyEntries = 0;

            // Temp
            List<Talisman> updateList = new List<Talisman>();

            using (BinaryReader reader = new BinaryReader(new MemoryStream(SaveData)))
            {
                // Both streams wrap SaveData itself, so written entries change the save the caller
                // holds; reader and writer move 36 bytes per slot in step.
                using (BinaryWriter writer = new BinaryWriter(new MemoryStream(SaveData)))
                {
                    // Jump to equipment offset
                    reader.BaseStream.Seek(_CharacterOffsets[(int)player] + EQUIPMENT_OFFSET, SeekOrigin.Begin);
                    writer.BaseStream.Seek(_CharacterOffsets[(int)player] + EQUIPMENT_OFFSET, SeekOrigin.Begin);

                    // Parse equipment
                    for (int i = 0; i < MAX_EQUIPMENT_COUNT; i++)
                    {
                        // Read Equipment Entry
                        byte[] equipment = new byte[EQUIPMENT_BUFFER_SIZE];
                        equipment = ReadBytes(reader, equipment, false);

                        // Temporary variable
                        bool clearedItem = false;

                        // If not talisman AND not empty.
                        if (equipment[0] != 0x06 && equipment.Any(x => x != 0x00))
                        {
                            // Skip forward
                            writer.BaseStream.Seek(EQUIPMENT_BUFFER_SIZE, SeekOrigin.Current);
                            // Non-talisman equipment keeps its bytes: the writer skips the same 36
                            // bytes the reader consumed.
                            skippedEntries++;
                            continue;
                        }

                        // If talisman and no longer listed
                        if (equipment[0] == 0x06 && !existingEntries.Any(x => x.Index == i))
                        {
                            // Clear
                            Array.Clear(equipment, 0, EQUIPMENT_BUFFER_SIZE);
                            // An unlisted talisman is zeroed and counted as free; reusing the slot
                            // for a new entry undoes that count further down.
                            leftEmptyEntries++;
                            clearedItem = true;
                        }

                        // A non-zero entry here can only be a talisman still listed in
                        // existingEntries, so First finds its match.
                        if (equipment.Any(x => x != 0x00))
                        {
                            // Update item
                            Talisman existingTalisman = existingEntries.First(x => x.Index == i);
                            FillEquipmentBuffer(equipment, existingTalisman);
                            // Removal changes the caller's list and keeps a second slot from
                            // matching the same talisman.
                            existingEntries.Remove(existingTalisman);
                            updateList.Add(existingTalisman);
                            totalEntries++;
                        }
                        else if (newEntries.Count > 0)
                        {
                            // Add new item
                            Talisman newTalisman = newEntries.First();
                            FillEquipmentBuffer(equipment, newTalisman);
                            // New talismans take free slots in order, and their Index is set here
                            // so later edits find them.
                            newTalisman.Index = i;
                            newEntries.Remove(newTalisman);
                            updateList.Add(newTalisman);

                            // Example: an unlisted talisman replaced by a new one ends with
                            // leftEmptyEntries 0, usedEmptyEntries 1 and totalEntries 1.
                            if (clearedItem)
                            {
                                // Remove double count
                                leftEmptyEntries--;
                            }
                            usedEmptyEntries++;
                            totalEntries++;
                        }
                        else if (!clearedItem)
                        {
                            // Counts a slot left empty with nothing to place; cleared slots were
                            // counted already.
                            leftEmptyEntries++;
                        }

                        // Write to memory
                        writer.Write(equipment);
                    }
                }
            }

            // Return Report
            return new UpdateReport(updateList, usedEmptyEntries, totalEntries, Math.Max(0, leftEmptyEntries));
        }

        /// <summary>
        /// ParseCharacterOffsets
        /// </summary>
        private void ParseCharacterOffsets()
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(SaveData));
            byte[] offsetBuffer = new byte[4];
            for (int i = 0; i < 3; i++)
            {
                reader.BaseStream.Seek(CHARACTER_OFFSET_OFFSETS[i], SeekOrigin.Begin);
                // Each slot offset is a 4-byte integer, converted with BitConverter.ToInt32 from
                // the buffer that ReadBytes returns.
                _CharacterOffsets[i] = BitConverter.ToInt32(ReadBytes(reader, offsetBuffer, true), 0);
            }
        }

        /// <summary>
        /// FillEquipmentBuffer
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="talisman"></param>
        protected override void FillEquipmentBuffer(byte[] buffer, Talisman talisman)
        {
            // Only bytes 0x00, 0x01, 0x0C to 0x10, 0x12 and 0x13 are written; the rest of an
            // existing entry, including 0x06 to 0x0B, keeps its stored values.
            buffer[0x00] = 0x06; // Type
            buffer[0x01] = talisman.Grade; // Rarity
            buffer[0x0C] = talisman.Skill1; // Skill type 1
            buffer[0x0D] = talisman.Skill2; // Skill type 2
            // Negative levels are stored in two's complement, for example -1 as 0xFF, and
            // ParseTalisman restores them with an sbyte cast.
            buffer[0x0E] = (byte)talisman.Level1; // Skill level 1
            buffer[0x0F] = (byte)talisman.Level2; // Skill level 2
            buffer[0x10] = talisman.Slots; // Slots
            buffer[0x12] = GameData.GetAlchemyGrade(talisman.Grade); // Alchemy Rarity
            // Byte 0x13 is set to 1 for every talisman, whatever its grade.
            buffer[0x13] = 0x01; // Upgraded Rarity
        }

        /// <summary>
        /// ParseTalisman
        /// </summary>
        /// <param name="index"></param>
        /// <param name="buffer"></param>
        /// <returns>Talisman</returns>
        protected override Talisman ParseTalisman(int index, byte[] buffer)
        {
            // The argument order differs from the byte order: skill 2 comes from 0x0D, but level 1
            // comes from 0x0E. The final flag is true if any of bytes 0x06 to 0x0B is non-zero.
            return new Talisman(index, buffer[0x01], buffer[0x0C], (sbyte)buffer[0x0E], buffer[0x0D], (sbyte)buffer[0x0F], buffer[0x10], buffer.Skip(0x6).Take(6).Any(x => x != 0x00));
        }

        #endregion

    }
}
