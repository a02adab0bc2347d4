/*
 * Builds save images byte by byte and checks them against the parsers. The MHXX and MHX saves are
 * plain three-character layouts, while the MH4G save is put through the game's checksum, XOR mask
 * and Blowfish steps. Each parser must read the one charm, write one new charm into the next free
 * slot, leave the item bytes next to it unchanged, and reject truncated, misaddressed or altered
 * input. Parallel runs are turned off for the whole assembly because GameData and the current
 * directory are shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MHX_Talisman_Editor.Tests
{
    public class ParserTests
    {
        /// <summary>
        /// EncipherMH4G uses the same key, so MH4GBinaryParser can decipher what it produces.
        /// </summary>
        private static readonly byte[] MH4G_KEY = Encoding.ASCII.GetBytes("blowfish key iorajegqmrna4itjeangmb agmwgtobjteowhv9mope");

        #region Save Builders

        /// <summary>
        /// Writes a non-charm item into the slot at offset, then a charm with decorations and a
        /// negative second level into the next one. offsets: grade, slots, skill 1, level 1,
        /// skill 2, level 2.
        /// </summary>
        private static void WriteItemAndCharm(byte[] data, int offset, int slotSize, int[] offsets)
        {
            // First byte 0x01 marks a non-charm item, and 0x33 at offset 5 gives it content that
            // later checks expect to find unchanged.
            data[offset] = 0x01;
            data[offset + 5] = 0x33;
            int charm = offset + slotSize;
            // First byte 0x06 marks a charm. The nonzero byte at offset 6 is what the expected
            // HasDecorations = true depends on.
            data[charm] = 0x06;
            data[charm + 0x06] = 0x10;
            // In the order of offsets: grade 4, slots 2, skill 3 level 5, skill 7 level -3, the
            // last stored as 0xFD.
            byte[] values = { 4, 2, 3, 5, 7, unchecked((byte)-3) };
            for (int i = 0; i < values.Length; i++) { data[charm + offsets[i]] = values[i]; }
        }

        /// <summary>
        /// A three-character MHXX/MHX save whose second character holds the item and the charm.
        /// </summary>
        internal static byte[] BuildThreeCharacterSave(int equipmentOffset, int slotCount, int gradeOffset, out int firstSlot)
        {
            // For MHXX, 25326 + 2000 * 36 = 97326 bytes per character.
            int blockLength = equipmentOffset + slotCount * 36;
            byte[] save = new byte[0x20 + 3 * blockLength];
            for (int i = 0; i < 3; i++)
            {
                int block = 0x20 + i * blockLength;
                // Character i's block offset is stored little-endian at 0x10 + 4 * i, so the
                // offsets sit at 0x10, 0x14 and 0x18.
                BitConverter.GetBytes(block).CopyTo(save, 0x10 + 4 * i);
                Encoding.UTF8.GetBytes("Hunter" + i).CopyTo(save, block);
            }
            // The slots of the second character (i = 1). For MHXX this is 0x20 + 97326 + 25326 =
            // 122684.
            firstSlot = 0x20 + blockLength + equipmentOffset;
            WriteItemAndCharm(save, firstSlot, 36, new[] { gradeOffset, 0x10, 0x0C, 0x0E, 0x0D, 0x0F });
            return save;
        }

        /// <summary>
        /// Enciphers decrypted MH4G data as the game stores it: checksum and data XOR-masked from
        /// the seed, the seed word in front, then Blowfish over byte-swapped words. The length of
        /// data must be 4 more than a multiple of 8.
        /// </summary>
        private static byte[] EncipherMH4G(byte[] data, ushort seed)
        {
            uint checksum = 0;
            // A plain byte sum, which wraps modulo 2^32.
            foreach (byte b in data) { checksum += b; }
            byte[] buffer = BitConverter.GetBytes(checksum).Concat(data).ToArray();
            uint mask = seed;
            for (int i = 0; i < buffer.Length; i += 2)
            {
                // A zero mask is replaced by 1. For seed 0x1234 the first mask is 4660 * 176 %
                // 65363 = 35804 (0x8BDC), so 0xDC is XORed into the even byte and 0x8B into the
                // odd byte.
                mask = 176 * (mask == 0 ? 1 : mask) % 65363;
                buffer[i] ^= (byte)mask;
                buffer[i + 1] ^= (byte)(mask >> 8);
            }
            // The header word is the seed shifted up 16 bits plus 16, 0x12340010 here. It is not
            // masked.
            buffer = BitConverter.GetBytes(((uint)seed << 16) + 16).Concat(buffer).ToArray();
            // BlowfishEngine works on big-endian words, so each 4-byte word is reversed before the
            // cipher and again after it.
            for (int i = 0; i < buffer.Length; i += 4) { Array.Reverse(buffer, i, 4); }
            BlowfishEngine blowfish = new BlowfishEngine();
            blowfish.Init(true, new KeyParameter(MH4G_KEY));
            // Only whole 8-byte blocks are handled. The 47952 data bytes plus the checksum and
            // header words give 47960 bytes, or 5995 blocks.
            for (int i = 0; i < buffer.Length; i += 8) { blowfish.ProcessBlock(buffer, i, buffer, i); }
            for (int i = 0; i < buffer.Length; i += 4) { Array.Reverse(buffer, i, 4); }
            return buffer;
        }

        private static byte[] BuildMH4GSave()
        {
            byte[] data = new byte[47952];
            Encoding.Unicode.GetBytes("Hunter").CopyTo(data, 0);
            // MH4G slots are 28 bytes, and the charm fields sit at offsets different from the
            // three-character layout's.
            WriteItemAndCharm(data, 5950, 28, new[] { 0x02, 0x01, 0x0C, 0x0E, 0x10, 0x12 });
            return EncipherMH4G(data, 0x1234);
        }

        #endregion

        /// <summary>
        /// Reads the charm, saves it back with one new charm, and reads the result again.
        /// </summary>
        private static BinaryParser ReadAndAddCharm(Func<byte[], BinaryParser> open, byte[] save, BinaryParser.Character player, string name)
        {
            BinaryParser parser = open(save);
            Assert.Equal(name, parser.GetCharacterNames()[(int)player].TrimEnd('\0'));

            Talisman charm = Assert.Single(parser.GetTalismanList(player));
            // Index 1, because slot 0 holds the item.
            Assert.Equal(new object[] { 1, (byte)4, (byte)2, (byte)3, (sbyte)5, (byte)7, (sbyte)-3, true },
                new object[] { charm.Index, charm.Grade, charm.Slots, charm.Skill1, charm.Level1, charm.Skill2, charm.Level2, charm.HasDecorations });

            Talisman added = new Talisman { Grade = 7, Skill1 = 10, Level1 = 4, Slots = 1 };
            List<Talisman> existingEntries = new List<Talisman> { charm };
            List<Talisman> newEntries = new List<Talisman> { added };
            // Written charms are removed from both lists, and the report counts one new charm out
            // of two in total.
            BinaryParser.UpdateReport report = parser.UpdateTalismanList(player, existingEntries, newEntries);
            Assert.Empty(existingEntries);
            Assert.Empty(newEntries);
            Assert.Equal(new[] { 1, 2 }, new[] { report.NewlySavedCount, report.TotalTalismanCount });

            BinaryParser reread = open(parser.SaveData);
            List<Talisman> charms = reread.GetTalismanList(player);
            // The new charm takes slot 2, the first free slot, and the existing charm keeps its
            // negative second level.
            Assert.Equal(new[] { 1, 2 }, charms.Select(x => x.Index));
            Assert.Equal((sbyte)-3, charms[0].Level2);
            Talisman saved = charms[1];
            // Fields never set on the new charm read back as zero.
            Assert.Equal(new object[] { (byte)7, (byte)1, (byte)10, (sbyte)4, (byte)0, (sbyte)0, false },
                new object[] { saved.Grade, saved.Slots, saved.Skill1, saved.Level1, saved.Skill2, saved.Level2, saved.HasDecorations });
            return reread;
        }

        [Theory]
        [InlineData(GameData.GameVersion.MHXX, 25326, 2000, 0x02)]
        [InlineData(GameData.GameVersion.MHX, 18023, 1400, 0x01)]
        public void ThreeCharacterSaveReadsCharmsAndTakesNewOneInFreeSlot(GameData.GameVersion version, int equipmentOffset, int slotCount, int gradeOffset)
        {
            GameData.ChangeVersion(version);
            byte[] save = BuildThreeCharacterSave(equipmentOffset, slotCount, gradeOffset, out int firstSlot);
            byte[] item = save.Skip(firstSlot).Take(36).ToArray();
            Func<byte[], BinaryParser> open = x => version == GameData.GameVersion.MHXX ? (BinaryParser)new MHXXBinaryParser(x) : new MHXBinaryParser(x);

            BinaryParser reread = ReadAndAddCharm(open, save, BinaryParser.Character.Player2, "Hunter1");

            // Both charm writes left the item's 36 bytes untouched.
            Assert.Equal(item, reread.SaveData.Skip(firstSlot).Take(36));
            Assert.Equal(new[] { "Hunter0", "Hunter1", "Hunter2" }, reread.GetCharacterNames().Select(x => x.TrimEnd('\0')));
            // The first character's slots are all zero, so it has no charms.
            Assert.Empty(reread.GetTalismanList(BinaryParser.Character.Player1));
        }

        [Fact]
        public void MH4GSaveReadsCharmsAndTakesNewOneInFreeSlotThroughCipher()
        {
            byte[] save = BuildMH4GSave();

            BinaryParser reread = ReadAndAddCharm(x => new MH4GBinaryParser(x), save, BinaryParser.Character.Player1, "Hunter");

            Assert.Equal(save.Length, reread.SaveData.Length);
            byte[] decrypted = (byte[])typeof(MH4GBinaryParser).GetField("_DecryptedData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reread);
            // The item at offset 5950 still starts with 0x01 and keeps 0x33 at offset 5 after the
            // save was enciphered again.
            Assert.Equal(new byte[] { 0x01, 0, 0, 0, 0, 0x33 }, decrypted.Skip(5950).Take(6));
        }

        [Fact]
        public void CorruptSavesAreRejected()
        {
            byte[] save = BuildThreeCharacterSave(25326, 2000, 0x02, out _);
            // The third character's offset is moved to the end of the file, so its block lies past
            // the data.
            BitConverter.GetBytes(save.Length).CopyTo(save, 0x18);
            Assert.Equal("CORRUPT_SAVE", Assert.Throws<ArgumentException>(() => new MHXXBinaryParser(save)).Message);

            byte[] mh4g = BuildMH4GSave();
            // Cutting 2 bytes leaves a length that is no longer whole 8-byte blocks.
            Assert.Equal("CORRUPT_SAVE", Assert.Throws<ArgumentException>(() => new MH4GBinaryParser(mh4g.Take(mh4g.Length - 2).ToArray())).Message);

            // Changing one enciphered byte alters what deciphers, so the stored sum no longer
            // matches.
            mh4g[100] ^= 0xFF;
            Assert.Equal("CHECKSUM_MISMATCH", Assert.Throws<ApplicationException>(() => new MH4GBinaryParser(mh4g)).Message);
        }
    }
}
