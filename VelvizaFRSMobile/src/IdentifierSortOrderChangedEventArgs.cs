namespace Velviza.FRS.Mobile
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Velviza.Frs.Database.Data;

    /// <summary>
    /// Class used for providing event arguments for Identifier sort order changes.
    /// </summary>
    public class IdentifierSortOrderChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IdentifierSortOrderChangedEventArgs" /> class.
        /// </summary>
        /// <param name="identifiers">List of identifiers</param>
        public IdentifierSortOrderChangedEventArgs(params Identifier[] identifiers)
        {
            // With no arguments this gives an empty collection, while an explicit null array makes
            // ReadOnlyCollection throw. The collection wraps the array, so the caller's later
            // changes to it show through.
            this.ChangedIdentifiers = new ReadOnlyCollection<Identifier>(identifiers);
        }

        /// <summary>
        /// Gets or sets update successful flag.
        /// </summary>
        public bool UpdateSuccessful { get; set; }

        /// <summary>
        /// Gets the changed Identifiers.
        /// </summary>
        public ReadOnlyCollection<Identifier> ChangedIdentifiers { get; private set; }
    }
}
