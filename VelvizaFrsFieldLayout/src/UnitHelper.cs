namespace Velviza.Frs.FieldLayout
{
    /// <summary>
    /// Static class to make conversions between meters and feet.
    /// </summary>
    public static class UnitHelper
    {
        /// <summary>
        /// The database holds meters. These ratios convert to and from feet when English units are
        /// in use.
        /// </summary>
        private const double FeetToMetersRatio = 0.3048;
        /// <summary>
        /// One knot is 1852 m per hour, which is about 0.5144 m/s or 1.6878 ft/s.
        /// </summary>
        private const double KnotsToFeetPerSecondRatio = 1.68780986;
        private const double KnotsToMetersPerSecondRatio = 0.514444444;
        /// <summary>
        /// This is about 1/0.3048, so a round trip is not exact: 1 m becomes 3.2808399 ft and comes
        /// back as about 1.0000000015 m.
        /// </summary>
        private const double MetersToFeetRatio = 3.2808399;

        public static string GetUnitAbbreviation(Database.Data.SystemData.Unit units)
        {
            // Any unit other than English is labelled as meters.
            return units == Database.Data.SystemData.Unit.English ? "ft" : "m";
        }

        public static string GetUnitName(Database.Data.SystemData.Unit units)
        {
            return units == Database.Data.SystemData.Unit.English ? "feet" : "meters";
        }

        /// <summary>
        /// Gets a value to be used in the formatter.
        /// </summary>
        /// <param name="valueFromDatabase">The value from database.</param>
        /// <returns>The value to use in field layout</returns>
        public static double GetValueForFieldLayout(double valueFromDatabase, Database.Data.SystemData.Unit units)
        {
            // Any unit other than Metric is converted to feet. Example: 10 m gives about 32.81 ft.
            return units == Database.Data.SystemData.Unit.Metric ? valueFromDatabase : valueFromDatabase*MetersToFeetRatio;
        }

        /// <summary>
        /// Gets a value to go into the database.
        /// </summary>
        /// <param name="valueFromFieldLayout">The value from field layout.</param>
        /// <returns>The value to be stored in the database.</returns>
        public static double GetValueForDatabase(double valueFromFieldLayout, Database.Data.SystemData.Unit units)
        {
            return units == Database.Data.SystemData.Unit.Metric ? valueFromFieldLayout : valueFromFieldLayout * FeetToMetersRatio;
        }

        /// <summary>
        /// Gets the speed for field layout.
        /// </summary>
        /// <param name="knots">The knots.</param>
        /// <param name="units">The units.</param>
        /// <returns></returns>
        public static double GetSpeedForFieldLayout(double knots, Database.Data.SystemData.Unit units)
        {
            // The input is knots, and the result is meters or feet per second, not per hour.
            return units == Database.Data.SystemData.Unit.Metric ? knots * KnotsToMetersPerSecondRatio : knots * KnotsToFeetPerSecondRatio;
        }
    }
}
