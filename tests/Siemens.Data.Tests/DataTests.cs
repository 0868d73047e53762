/*
 * These tests cover the namespace's own DataTable, DataManager and Convert types. Inside this
 * namespace those names shadow the System ones, which is why plain tables are written as
 * System.Data.DataTable. The tests show that a plain table added to a data set comes back as the
 * namespace's DataTable, and that it keeps its key, its row states and its constraints, including
 * after a reload from XML schema and data. Further tests cover primary-key helpers, change
 * tracking, the process-wide manager lookup by id, and defaults when reading fields.
 */
using System;
using System.Data;
using System.IO;
using Xunit;

namespace Siemens.Data.Tests
{
	public class DataTests
	{
		[Fact]
		public void SavedTableReloadsAsKeyedSiemensTable()
		{
			string sSchema = Path.GetTempFileName();
			string sData = Path.GetTempFileName();
			try
			{
				DataSet dataset = new DataSet("Phonebook");
				System.Data.DataTable plain = new System.Data.DataTable("Contact");
				plain.Columns.Add("Name", typeof(string));
				plain.Columns.Add("Extension", typeof(int));
				plain.PrimaryKey = new DataColumn[] { plain.Columns["Name"] };
				dataset.Tables.Add(plain);
				// IsType checks the exact type. The table was added as a plain
				// System.Data.DataTable, yet it comes back as the namespace's DataTable with its
				// Name key.
				DataTable table = Assert.IsType<DataTable>(dataset.Tables["Contact"]);
				Assert.Equal("Name", Assert.Single(table.PrimaryKey).ColumnName);
				table.Rows.Add("Alice", 4711);
				table.Rows.Add("Bob", 4712);
				// The schema is written to its own file so that the reload can recreate the key
				// before the rows are read.
				dataset.WriteXmlSchema(sSchema);
				dataset.WriteXml(sData);

				DataSet reloaded = new DataSet();
				reloaded.ReadXmlSchema(sSchema);
				reloaded.ReadXml(sData);
				DataTable tableReloaded = Assert.IsType<DataTable>(reloaded.Tables["Contact"]);
				Assert.True(tableReloaded.IsPrimaryKey(tableReloaded.Columns["Name"]));
				// Find uses the key value "Bob", and Convert reads the Extension field, giving
				// 4712 rather than the default 0.
				Assert.Equal(4712, Convert.ToInt32(tableReloaded.Rows.Find("Bob"), "Extension", 0));
				// A second "Bob" violates the reloaded key, which shows the constraint survived
				// the round trip.
				Assert.Throws<ConstraintException>(() => tableReloaded.Rows.Add("Bob", 1));
			}
			finally
			{
				File.Delete(sSchema);
				File.Delete(sData);
			}
		}

		[Fact]
		public void DataReadsWithoutSchema()
		{
			string sData = Path.GetTempFileName();
			try
			{
				// Without a schema the tables are inferred from the XML, and the two Contact
				// elements become two rows.
				File.WriteAllText(sData, "<Phonebook><Contact><Name>Alice</Name></Contact><Contact><Name>Bob</Name></Contact></Phonebook>");
				DataSet dataset = new DataSet();
				dataset.ReadXml(sData);
				Assert.Equal(2, dataset.Tables["Contact"].Rows.Count);
			}
			finally
			{
				File.Delete(sData);
			}
		}

		[Fact]
		public void PlainTableKeepsItsRowsWhenAddedToTheDataSet()
		{
			System.Data.DataTable plain = new System.Data.DataTable("Contact");
			plain.Columns.Add("Name", typeof(string));
			plain.PrimaryKey = new DataColumn[] { plain.Columns["Name"] };
			plain.Rows.Add("Alice");
			// AcceptChanges fixes Alice as Unchanged, while Bob, added afterwards, stays Added.
			// The assertions check that adding the table to the set keeps both states.
			plain.AcceptChanges();
			plain.Rows.Add("Bob");

			DataSet dataset = new DataSet("Phonebook");
			dataset.Tables.Add(plain);

			DataTable table = Assert.IsType<DataTable>(dataset.Tables["Contact"]);
			Assert.Equal(DataRowState.Unchanged, table.Rows.Find("Alice").RowState);
			Assert.Equal(DataRowState.Added, table.Rows.Find("Bob").RowState);
		}

		[Fact]
		public void EditsAreTrackedByRowStateWithoutSyncTable()
		{
			DataSet dataset = new DataSet("Phonebook");
			dataset.Tables.Add(new System.Data.DataTable("Contact"));
			DataTable table = (DataTable) dataset.Tables["Contact"];
			table.Columns.Add("Name", typeof(string));
			// The last argument true makes the key column auto-increment, as the last test shows.
			// Find(1) and Find(2) below show that Alice got 1 and Bob got 2.
			table.AddPrimaryKey("Contact_Id", true, false, true);
			table.Rows.Add("Alice");
			table.Rows.Add("Bob");
			// Accepting the changes here gives the baseline that the edit and the delete are
			// measured against.
			dataset.AcceptChanges();

			table.Rows.Find(2)["Name"] = "Bobby";
			table.Rows.Find(1).Delete();
			table.IsOnline = true;

			// Change tracking comes from row states alone: GetChanges holds the edited row and the
			// deleted row, TrackChanges stays false and the data set still has only one table.
			System.Data.DataTable changes = table.GetChanges();
			Assert.Equal(2, changes.Rows.Count);
			Assert.Equal("Bob", table.Rows.Find(2)["Name", DataRowVersion.Original]);
			Assert.Equal(DataRowState.Deleted, changes.Rows[0].RowState);
			Assert.False(table.TrackChanges);
			Assert.Single(dataset.Tables);
			// RejectChanges brings back the deleted Alice row with its original value.
			table.RejectChanges();
			Assert.Equal("Alice", table.Rows.Find(1)["Name"]);
		}

		[Fact]
		public void AddPrimaryKeyPutsTheNewColumnFirst()
		{
			DataTable table = new DataTable("Order");
			DataColumn number = table.AddPrimaryKey("Number", true, false, false);
			// The second key column is put ahead of the first, so PrimaryKey reads Order_Id,
			// Number. Adding a key named Number again throws InvalidConstraintException.
			DataColumn id = table.AddPrimaryKey("Order_Id", true, false, true);

			Assert.Equal(new[] { id, number }, table.PrimaryKey);
			Assert.True(id.AutoIncrement);
			table.Columns.Add("Text", typeof(string));
			Assert.False(table.IsPrimaryKey(table.Columns["Text"]));
			Assert.Throws<InvalidConstraintException>(() => table.AddPrimaryKey("Number", true, false, false));
		}

		[Fact]
		public void ManagerHoldsEachTableNameOnce()
		{
			// Managers are found by id through the static GetManager. A fresh GUID keeps this id
			// from colliding with other tests, because a second manager with the same id throws
			// ArgumentException.
			string sId = "Manager" + Guid.NewGuid();
			DataManager manager = new DataManager(sId, "");
			Assert.Same(manager, DataManager.GetManager(sId));
			Assert.Equal("[" + sId + "]", manager.Text);
			Assert.Throws<ArgumentException>(() => new DataManager(sId, "again"));

			// A table named like a manager is a table like any other.
			DataTable table = new DataTable(sId);
			manager.Add(table);
			// A second table with the same name is not added, so the first table stays the only
			// item.
			manager.Add(new DataTable(sId));
			Assert.Same(table, Assert.Single(manager.Items));
			manager.Remove(table);
			Assert.Empty(manager.Items);
			Assert.Null(DataManager.GetManager("Unknown" + Guid.NewGuid()));
		}

		[Fact]
		public void ConvertReadsFieldsOrTheDefault()
		{
			// The Date column is typed object and holds a string. ToDateTime returns the default
			// for it instead of parsing it, while ToString hands the text back unchanged.
			System.Data.DataTable table = new System.Data.DataTable();
			table.Columns.Add("Text", typeof(string));
			table.Columns.Add("Number", typeof(int));
			table.Columns.Add("Date", typeof(object));
			DataRow row = table.Rows.Add("Yes", DBNull.Value, "2024-01-01");

			// For a boolean, "Yes" gives true, "maybe" gives false even when the default is true,
			// and an empty string gives the default.
			Assert.True(Convert.ToBoolean(row, "Text", false));
			row["Text"] = "maybe";
			Assert.False(Convert.ToBoolean(row, "Text", true));
			row["Text"] = "";
			Assert.True(Convert.ToBoolean(row, "Text", true));
			// DBNull gives the default, for example 7 for Number and null from ToObject. Text
			// holding "42" is parsed to 42.
			Assert.Equal(7, Convert.ToInt32(row, "Number", 7));
			row["Text"] = "42";
			Assert.Equal(42, Convert.ToInt32(row, "Text", 7));
			Assert.Equal(DateTime.MinValue, Convert.ToDateTime(row, "Date", DateTime.MinValue));
			Assert.Equal("2024-01-01", Convert.ToString(row, "Date", ""));
			Assert.Null(Convert.ToObject(row, "Number", null));
		}
	}
}
