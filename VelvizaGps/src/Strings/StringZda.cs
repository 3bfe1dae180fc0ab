/*
 * Implements the parser contract, but Parse reads nothing and sets no state.
 */
using Velviza.FRS.Base;

namespace Velviza.Gps.Strings {
    public sealed class StringZda : IStringParser {
        #region Implementation of IStringParser
        public void Parse(string gpsString) {
        }
        #endregion
    }
}
