/*
 * Pairs a column name with its value: BackupLogger writes Name into the header row and Data into
 * each data row.
 */
namespace Velviza.FRS.Logger
{
	public class BackUpData
	{
		public BackUpData()
		{
			Name = string.Empty;
			Data = string.Empty;
		}

		public BackUpData(string name, string data)
		{
			Name = name;
			Data = data;
		}

		public string Name { get; set; }

		public string Data { get; set; }

		public override string ToString()
		{
			return Name + "," + Data;
		}
	}
}
