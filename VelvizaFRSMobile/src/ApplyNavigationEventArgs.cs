using System;

using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Mobile
{
	/// <summary>
	/// Event data whose every property is publicly settable. StandardPlotId and NumberOfObservers
	/// stay zero until the raiser assigns them.
	/// </summary>
	public class ApplyNavigationEventArgs : EventArgs
	{
		/// <summary>
		/// Gets or sets the physical plot position.
		/// </summary>
		/// <value>
		/// The physical plot position.
		/// </value>
		public PlotPosition PhysicalPlotPosition
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the standard plot id.
		/// </summary>
		/// <value>
		/// The standard plot id.
		/// </value>
		public int StandardPlotId
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the number of observers.
		/// </summary>
		/// <value>
		/// The number of observers.
		/// </value>
		public int NumberOfObservers
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the sub map.
		/// </summary>
		/// <value>
		/// The sub map.
		/// </value>
		public SubMap SubMap
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the navigation pattern.
		/// </summary>
		/// <value>
		/// The navigation pattern.
		/// </value>
		public NavigationPattern NavigationPattern
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the primary direction.
		/// </summary>
		/// <value>
		/// The primary direction.
		/// </value>
		public Direction PrimaryDirection
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the secondary direction.
		/// </summary>
		/// <value>
		/// The secondary direction.
		/// </value>
		public Direction SecondaryDirection
		{
			get;
			set;
		}
	}
}
