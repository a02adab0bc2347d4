/*
 * Base for save-file parsers: subclasses keep raw bytes in SaveData, read and rewrite a
 * character's talisman list, and return an UpdateReport. ReadBytes fills fixed-size buffers from a
 * stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MHX_Talisman_Editor {
  public abstract class BinaryParser {
    /// <summary>
    /// Result of UpdateTalismanList: the new list, plus counts of newly saved entries, total
    /// talismans and empty slots.
    /// </summary>
    public struct UpdateReport {
      public readonly List<Talisman> NewList;
      public readonly int NewlySavedCount;
      public readonly int TotalTalismanCount;
      public readonly int EmptySlotCount;

      public UpdateReport(List<Talisman> newList, int newlySavedCount, int totalTalismanCount, int emptySlotCount) {
        this.NewList = newList;
        this.NewlySavedCount = newlySavedCount;
        this.TotalTalismanCount = totalTalismanCount;
        this.EmptySlotCount = emptySlotCount;
      }
    }

    public enum Character {
      Player1,
      Player2,
      Player3
    }

    public byte[] SaveData { get; protected set; }

    public abstract string[] GetCharacterNames();
    public abstract List<Talisman> GetTalismanList(Character player);
    public abstract UpdateReport UpdateTalismanList(Character player, List<Talisman> existingEntries, List<Talisman> newEntries);
    protected abstract void FillEquipmentBuffer(byte[] buffer, Talisman talisman);
    protected abstract Talisman ParseTalisman(int index, byte[] buffer);

    protected byte[] ReadBytes(BinaryReader reader, byte[] buffer, bool testEndianness = false) {
      reader.Read(buffer, 0, buffer.Length);
      // Only when testEndianness is set and the host is big-endian, the whole buffer is reversed
      // in place. The caller's own array is filled and returned.
      if(testEndianness && !BitConverter.IsLittleEndian)
        Array.Reverse(buffer);
      return buffer;
    }
  }
}
