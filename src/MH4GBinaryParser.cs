/*
 * Reads and rewrites the talisman entries of an encrypted save that holds one character. The
 * constructor decrypts the whole input once into _DecryptedData: each 32-bit word is byte-swapped
 * around a Blowfish pass, a 16-bit seed from the header drives an XOR keystream, and a byte-sum
 * checksum is verified. GetCharacterNames and GetTalismanList read only that plaintext.
 * UpdateTalismanList edits the plaintext in place and then calls Encrypt, which rebuilds the
 * checksum, a random seed, the header and the cipher layers in reverse order and replaces
 * SaveData. Decrypt and Encrypt share XOR, ByteSwapUIntBuffer and GetChecksum, so any change to
 * these must keep both directions symmetric.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Simias.Encryption;

namespace MHX_Talisman_Editor
{
    /// <summary>
    /// Parses MH4G save data.
    /// </summary>
    public class MH4GBinaryParser : BinaryParser
    {
        #region Constants

        /// <summary>
        /// Byte position of the first equipment entry in the decrypted payload, which starts after
        /// the 8 header bytes (seed word and checksum) that Decrypt strips.
        /// </summary>
        private const int EQUIPMENT_OFFSET = 5950;
        private const int MAX_EQUIPMENT_COUNT = 1500;
        /// <summary>
        /// The name is decoded as UTF-16, so these 24 bytes hold 12 characters; unused trailing
        /// zero bytes stay in the returned string as NUL characters.
        /// </summary>
        private const int CHARACTER_NAME_BUFFER_SIZE = 24;
        /// <summary>
        /// Size of one entry; 1500 entries of 28 bytes make the table 42000 bytes long, so it ends
        /// at payload offset 47950.
        /// </summary>
        private const int EQUIPMENT_BUFFER_SIZE = 28;

        #endregion

        #region Fields
        
        /// <summary>
        /// Plaintext payload without the header; every read and write in this class works on it,
        /// while SaveData holds the encrypted form, refreshed from this buffer at the end of
        /// UpdateTalismanList.
        /// </summary>
        private byte[] _DecryptedData;
        /// <summary>
        /// One Blowfish instance with a fixed ASCII key, used in both directions by Decrypt and
        /// Encrypt.
        /// </summary>
        private Blowfish _BlowFish = new Blowfish(Encoding.ASCII.GetBytes("blowfish key iorajegqmrna4itjeangmb agmwgtobjteowhv9mope"));

        #endregion

        #region Constructors

        public MH4GBinaryParser(byte[] saveData, bool ignoreFileSizeCheck = false)
        {
            // The length must be a multiple of 4 because ByteSwapUIntBuffer reverses fixed 4-byte
            // groups, and Array.Reverse throws on a short final group; ignoreFileSizeCheck skips
            // only this check.
            if (!ignoreFileSizeCheck && saveData.Length % 0x4 != 0)
            {
                throw new ArgumentException("CORRUPT_SAVE");
            }
            SaveData = saveData;
            // Decryption runs here, so a checksum mismatch throws ApplicationException from the
            // constructor and no parser is created.
            _DecryptedData = Decrypt(saveData);
        }
        #endregion

        #region Methods

        /// <summary>
        /// GetCharacterNames
        /// </summary>
        /// <returns>string[]</returns>
        public override string[] GetCharacterNames()
        {
            // Read character name
            BinaryReader reader = new BinaryReader(new MemoryStream(_DecryptedData));

            // This format has a single name, taken from the first 24 bytes of the payload and
            // returned as a one-element array.
            string[] name = { Encoding.Unicode.GetString(ReadBytes(reader, new byte[CHARACTER_NAME_BUFFER_SIZE], false)) };

            return name;
        }

        /// <summary>
        /// GetTalismanList
        /// </summary>
        /// <param name="player"></param>
        /// <returns>List - Talisman</returns>
        public override List<Talisman> GetTalismanList(Character player)
        {
            // player is not used, because the save has one equipment table.
            using (BinaryReader reader = new BinaryReader(new MemoryStream(_DecryptedData)))
            {
                // Jump to equipment offset
                reader.BaseStream.Seek(EQUIPMENT_OFFSET, SeekOrigin.Begin);

                // Parse equipment
                List<Talisman> talismans = new List<Talisman>();
                // The slot position i becomes the talisman's Index, which UpdateTalismanList later
                // uses to match a list entry to its slot.
                for (int i = 0; i < MAX_EQUIPMENT_COUNT; i++)
                {
                    // Read Equipment Entry
                    byte[] equipment = new byte[EQUIPMENT_BUFFER_SIZE];
                    equipment = ReadBytes(reader, equipment, false);

                    // Only type byte 0x06 marks a talisman; every other entry, empty or not, is
                    // left out of the list.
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

            using (BinaryReader reader = new BinaryReader(new MemoryStream(_DecryptedData)))
            {
                // Reader and writer wrap the same _DecryptedData array, so writes land directly in
                // the plaintext buffer; their positions must advance in step, 28 bytes per slot.
                using (BinaryWriter writer = new BinaryWriter(new MemoryStream(_DecryptedData)))
                {
                    // Jump to equipment offset
                    reader.BaseStream.Seek(EQUIPMENT_OFFSET, SeekOrigin.Begin);
                    writer.BaseStream.Seek(EQUIPMENT_OFFSET, SeekOrigin.Begin);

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
                            // Other equipment is preserved: nothing is written, and the writer
                            // seeks past the 28 bytes the reader consumed so the two stay aligned.
                            skippedEntries++;
                            continue;
                        }

                        // If talisman and no longer listed
                        if (equipment[0] == 0x06 && !existingEntries.Any(x => x.Index == i))
                        {
                            // Clear
                            Array.Clear(equipment, 0, EQUIPMENT_BUFFER_SIZE);
                            // A talisman whose slot Index is absent from existingEntries is erased
                            // and counted as left empty; if a new entry then takes the slot, that
                            // count is taken back below.
                            leftEmptyEntries++;
                            clearedItem = true;
                        }

                        // A non-zero entry at this point can only be a talisman still in
                        // existingEntries, because unlisted ones were just cleared and other types
                        // were skipped, so First finds it.
                        if (equipment.Any(x => x != 0x00))
                        {
                            // Update item
                            Talisman existingTalisman = existingEntries.First(x => x.Index == i);
                            // Only the talisman fields are overwritten; other bytes of the entry,
                            // such as 0x06 to 0x0B, keep their stored values.
                            FillEquipmentBuffer(equipment, existingTalisman);
                            // Removing the match changes the caller's list and lets each Talisman
                            // claim only one slot.
                            existingEntries.Remove(existingTalisman);
                            updateList.Add(existingTalisman);
                            totalEntries++;
                        }
                        else if (newEntries.Count > 0)
                        {
                            // Add new item
                            Talisman newTalisman = newEntries.First();
                            FillEquipmentBuffer(equipment, newTalisman);
                            // Empty slots are filled in slot order with new entries in list order,
                            // so the first new talisman goes to the lowest free index.
                            newTalisman.Index = i;
                            newEntries.Remove(newTalisman);
                            updateList.Add(newTalisman);

                            // Trace: slot 7 holds an unlisted talisman and one new entry remains.
                            // The clear step sets leftEmptyEntries to 1, the slot is refilled, and
                            // this decrement returns it to 0, while usedEmptyEntries and
                            // totalEntries rise to 1.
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
                            // This is an empty slot with no new entry left to place; a cleared
                            // slot was already counted above, hence the clearedItem guard.
                            leftEmptyEntries++;
                        }

                        // Write to memory
                        writer.Write(equipment);
                    }
                }
            }
            // Encrypt draws a new random seed on each call, so saving the same data twice gives
            // different bytes.
            SaveData = Encrypt(_DecryptedData);
            // Return Report
            return new UpdateReport(updateList, usedEmptyEntries, totalEntries, Math.Max(0, leftEmptyEntries));
        }

        /// <summary>
        /// FillEquipmentBuffer
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="talisman"></param>
        protected override void FillEquipmentBuffer(byte[] buffer, Talisman talisman)
        {
            buffer[0x00] = 0x06; // Type
            buffer[0x01] = talisman.Slots; // Slots
            buffer[0x02] = talisman.Grade; // Rarity
            buffer[0x0C] = talisman.Skill1; // Skill type 1
            // Levels are signed: the byte cast stores -2 as 0xFE, and ParseTalisman's sbyte cast
            // turns it back into -2.
            buffer[0x0E] = (byte)talisman.Level1; // Skill level 1
            buffer[0x10] = talisman.Skill2; // Skill type 2
            buffer[0x12] = (byte)talisman.Level2; // Skill level 2
            
            // Byte 0x13 depends only on the sign of Level2 and is set on every fill, so no value
            // from a talisman that held the slot earlier remains.
            if(talisman.Level2 < 0)
            {
                buffer[0x13] = 0xFF; // 3rd skill is -1
            }
            else
            {
                buffer[0x13] = 0x00; // Else empty
            }

        }

        /// <summary>
        /// ParseTalisman
        /// </summary>
        /// <param name="index"></param>
        /// <param name="buffer"></param>
        /// <returns>Talisman</returns>
        protected override Talisman ParseTalisman(int index, byte[] buffer)
        {
            // The last argument is true when any byte from 0x06 through 0x0B is non-zero;
            // FillEquipmentBuffer never writes that range.
            return new Talisman(index, buffer[0x02], buffer[0x0C], (sbyte)buffer[0x0E], buffer[0x10], (sbyte)buffer[0x12], buffer[0x01], buffer.Skip(0x6).Take(6).Any(x => x != 0x00));
        }

        /// <summary>
        /// Decrypt
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns>byte[]</returns>
        private byte[] Decrypt(byte[] buffer)
        {
            // Works on a copy, so the caller's array, kept in SaveData, stays the encrypted
            // original.
            buffer = (byte[])buffer.Clone();

            // Each 32-bit word is reversed before and after the Blowfish pass, so the cipher sees
            // every word in the opposite byte order from the file.
            ByteSwapUIntBuffer(buffer);
            _BlowFish.Decipher(buffer, buffer.Length);
            ByteSwapUIntBuffer(buffer);

            // The high 16 bits of the header word are the XOR seed. Example: on a little-endian
            // host, bytes 10 00 34 12 read as 0x12340010, which gives seed 0x1234; Encrypt writes
            // 16 as the low half.
            uint seed = BitConverter.ToUInt32(buffer, 0) >> 16;

            buffer = buffer.Skip(4).ToArray();

            // The XOR covers the stored checksum as well as the data, so it must run before the
            // checksum is read.
            XOR(buffer, seed);
            uint fileChecksum = BitConverter.ToUInt32(buffer, 0);

            buffer = buffer.Skip(4).ToArray();

            // The checksum covers only the bytes after it, the same range that Encrypt sums before
            // prepending it.
            if (fileChecksum != GetChecksum(buffer))
            {
                throw new System.ApplicationException("CHECKSUM_MISMATCH");
            }

            return buffer;
        }

        /// <summary>
        /// Encrypt
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns>byte[]</returns>
        private byte[] Encrypt(byte[] buffer)
        {
            // The checksum is computed over the plaintext and put in front, so the XOR below
            // scrambles it along with the data.
            buffer = BitConverter.GetBytes(GetChecksum(buffer)).Concat(buffer).ToArray();


            byte[] randomBytes = new byte[2];
            new RNGCryptoServiceProvider().GetBytes(randomBytes);
            // The seed is a random value from 0 to 65535; XOR turns 0 into 1 before using it.
            uint seed = BitConverter.ToUInt16(randomBytes, 0);

            XOR(buffer, seed);
            // Puts the seed in the header's high half, where Decrypt reads it. Example: seed
            // 0x1234 gives 0x12340010.
            seed = (seed << 16) + 16;
            buffer = BitConverter.GetBytes(seed).Concat(buffer).ToArray();
            ByteSwapUIntBuffer(buffer);
            _BlowFish.Encipher(buffer, buffer.Length);
            ByteSwapUIntBuffer(buffer);

            return buffer;
        }

        /// <summary>
        /// ByteSwapUIntBuffer
        /// </summary>
        /// <param name="buffer"></param>
        private void ByteSwapUIntBuffer(byte[] buffer)
        {
            // Reverses every 4-byte group in place, which switches each 32-bit word between byte
            // orders; running it twice restores the input.
            for (int i = 0; i < buffer.Length; i = i + 4)
            {
                Array.Reverse(buffer, i, 4);
            }
        }

        /// <summary>
        /// XOR
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="seed"></param>
        private void XOR(byte[] buffer, uint seed)
        {
            // XORs with a keystream that advances once per 16-bit word: seed = 176 × seed mod
            // 65363. From seed 1 the first words get 176, 30976 and 26647. The operation is its
            // own inverse, so the same seed undoes it.
            for (int i = 0; i < buffer.Length; i = i + 2)
            {
                // Reads in host byte order via BitConverter, and needs two bytes at i, so an
                // odd-length buffer throws at its final byte.
                ushort value = BitConverter.ToUInt16(buffer, i);
                
                // A zero seed would give zero on every step, so it is moved to 1.
                if (seed == 0)
                {
                    seed = 1;
                }
                
                // The product stays below 176 × 65536, so the uint cannot overflow, and the result
                // is below 65363, so it fits the ushort XOR.
                seed = 176 * seed % 65363;

                byte[] xorValue = BitConverter.GetBytes((ushort)(value ^ seed));

                buffer[i] = xorValue[0];
                buffer[i + 1] = xorValue[1];
            }
        }

        /// <summary>
        /// GetChecksum
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns>uint</returns>
        private uint GetChecksum(byte[] buffer)
        {
            // Sums all bytes as an unsigned 32-bit value, wrapping in the default unchecked
            // context. Example: bytes 01 02 FF give 258.
            uint checksum = 0;
            for (int i = 0; i < buffer.Length; i++)
            {
                checksum = checksum + buffer[i];
            }

            return checksum;
        }

        #endregion

    }
}
