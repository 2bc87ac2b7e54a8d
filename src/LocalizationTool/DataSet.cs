/*
 * Defines named value slots and an abstract read-only list of them, with lookups by title and by
 * name. A derived class supplies the slots through Values. A constructor builds title-to-index and
 * name-to-index maps once. After that, SetValue writes a slot by title, the protected indexer
 * reads one by name, and Clear resets every Value to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dranovel.Alletra.LocalizationTool
{
	internal class DataSet
	{
		public string Title { get; } = string.Empty;
		public string Name { get; } = string.Empty;

		public DataSet(string title) { Title = title; Name = title; }
		public DataSet(string title, string name) { Title = title; Name = name; }
		public DataSet(string title, string name, bool pattern) { Title = title; Name = name; IsPattern = pattern; }

		public bool IsPattern { get; }

		public object Value { get; set; } = null;
	}

	internal abstract class DataSets : System.Collections.Generic.IReadOnlyList<DataSet>
	{
		protected abstract System.Collections.Generic.IReadOnlyList<DataSet> Values { get; }


		/// <summary>
		/// Values is read here, during base construction, so a derived class must be able to return
		/// it before its own constructor body runs. A repeated title or name throws from
		/// Dictionary.Add.
		/// </summary>
		public DataSets()
		{
			var indices = new Dictionary<string, int>();
			var names = new Dictionary<string, int>();
			for (int i = 0; i < Values.Count; i++)
			{
				DataSet set = Values[i];
				indices.Add(set.Title, i);
				names.Add(set.Name, i);
			}

			Indices = indices;
			Names = names;
		}

		/// <summary>
		/// An empty or null name falls back to the title, so a set titled "Year" with the name ""
		/// is found under "Year".
		/// </summary>
		public DataSets(System.Collections.Generic.IReadOnlyList<DataSet> values)
		{
			var indices = new Dictionary<string, int>();
			var names = new Dictionary<string, int>();
			for (int i = 0; i < values.Count; i++)
			{
				DataSet set = values[i];
				indices.Add(set.Title, i);
				string name = set.Name;
				if (string.IsNullOrEmpty(name)) name = set.Title;
				names.Add(name, i);
			}

			Indices = indices;
			Names = names;
		}


		public int Count => Values.Count;

		private System.Collections.Generic.IReadOnlyDictionary<string, int> Indices { get; }
		private System.Collections.Generic.IReadOnlyDictionary<string, int> Names { get; }

		public DataSet this[int index] => Values[index];

		protected DataSet this[string name]
		{
			get
			{
				if (name == null) return null;
				if (!Names.TryGetValue(name, out int index)) return null;
				// Returns null for a map index that lies outside the current list, rather than
				// throwing.
				if (index < 0 || index > (Count - 1)) return null;
				return Values[index];
			}
		}


		/// <summary>
		/// Returns false when the title is null or unknown, leaving all values unchanged.
		/// </summary>
		public bool SetValue(string title, object value)
		{
			if (title == null) return false;
			if (Indices.TryGetValue(title, out int index) && index > -1 && index < Values.Count)
			{
				Values[index].Value = value;
				return true;
			}

			return false;
		}


		public System.Collections.Generic.IEnumerator<DataSet> GetEnumerator() => Values.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();


		protected void Clear()
		{
			for (int i = 0; i < Values.Count; i++) Values[i].Value = null;
		}
	}
}
