namespace MHX_Talisman_Editor
{
    /// <summary>
    /// One charm of a character. Index is its slot in the save, or -1 for a charm not yet written
    /// there.
    /// </summary>
    public class Talisman
    {
        #region Properties

        public int Index { get; set; } = -1;
        public byte Grade { get; set; }
        public byte Skill1 { get; set; }
        public sbyte Level1 { get; set; }
        public byte Skill2 { get; set; }
        public sbyte Level2 { get; set; }
        public byte Slots { get; set; }
        public bool HasDecorations { get; }

        #endregion

        #region Constructors

        public Talisman()
        {
        }

        public Talisman(int index, byte grade, byte skill1, sbyte level1, byte skill2, sbyte level2, byte slots, bool hasDecorations)
        {
            Index = index;
            Grade = grade;
            Skill1 = skill1;
            Level1 = level1;
            Skill2 = skill2;
            Level2 = level2;
            Slots = slots;
            HasDecorations = hasDecorations;
        }

        #endregion
    }
}
