using System;

namespace Velviza.Frs.Database.Search
{
    /// <summary>
    /// What to look for: a value of one identifier.
    /// </summary>
    public class SearchParameters
    {
        public SearchParameters(int identifierId, double key, Type dataType) : this(identifierId, (object)key, dataType)
        {
        }

        public SearchParameters(int identifierId, DateTime key, Type dataType) : this(identifierId, (object)key, dataType)
        {
        }

        public SearchParameters(int identifierId, string key, Type dataType) : this(identifierId, (object)key, dataType)
        {
        }

        private SearchParameters(int identifierId, object key, Type dataType)
        {
            IdentifierId = identifierId;
            Key = key;
            DataType = dataType;
        }

        public int IdentifierId { get; private set; }

        /// <summary>
        /// Gets the value searched for: a double, a DateTime or a string.
        /// </summary>
        public object Key { get; private set; }

        public Type DataType { get; private set; }
    }
}
