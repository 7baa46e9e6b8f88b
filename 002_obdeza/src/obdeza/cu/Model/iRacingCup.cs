/*
 * Cup type that accepts only .tga and .mip files; both constructors pass straight through to Cup.
 */
using System;

namespace obdeza.cu.Model
{
    public class iRacingCup : Cup
    {
        public override string[] AllowedFileExtensions
        {
            // Each read returns a new array, so a caller that changes it does not affect later
            // reads.
            get { return new string[] { ".tga", ".mip" }; }
        }

        public iRacingCup(Guid id, League league, string relPath, string name, bool enabled) : base(id, league, relPath, name, enabled)
        {
        }

        public iRacingCup(League league, string relPath, string name, bool enabled) : base(league, relPath, name, enabled)
        {
        }
    }
}
