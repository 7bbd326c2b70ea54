using System.Collections.Generic;
using System.Linq;
using TalbeVio.Schema.Database.Supplements;

namespace TalbeVio.Schema.Database
{
	/// <summary>
	/// Holds the supplement reference records that the tables in Database/Supplements load, and
	/// looks them up by category and name.
	/// </summary>
	public class SupplementDatabaseProvider
	{
		private readonly List<SupplementData> _records = new List<SupplementData>();

		public SupplementDatabaseProvider()
		{
			NoCategoryDatabase.LoadInto(this);
			SilageDatabase.LoadInto(this);
			HayDatabase.LoadInto(this);
			StrawDatabase.LoadInto(this);
			GrainDatabase.LoadInto(this);
			ByProductDatabase.LoadInto(this);
			GreenFeedDatabase.LoadInto(this);
			VegetableDatabase.LoadInto(this);
		}

		internal void Add(SupplementData record)
		{
			_records.Add(record);
		}

		/// <summary>
		/// The record with this category and name, or null when there is none.
		/// </summary>
		public SupplementData SingleOrDefault(SupplementCategoryEnum category, string name)
		{
			return _records.SingleOrDefault(p => p.Category == category && p.Name == name);
		}
	}
}
