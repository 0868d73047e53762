/*
 * Round-trips a two-row table through XML: it builds a data set with a Contact table and a key
 * column, writes the schema and the data to two files, reads both into a new data set and prints
 * each row with its state. It then accepts the changes, edits the row with key 2 and prints that
 * row's old and new extension. Last, it adds the same table to a DataManager twice and prints how
 * many tables it holds.
 */
using System;
using System.IO;

/// <summary>
/// Saves a small contact table with its schema to a folder (default: the temp folder), reads it
/// back into a new data set and prints what came back.
/// </summary>
static class Program
{
	static void Main(string[] args)
	{
		string sFolder = args.Length > 0 ? args[0] : Path.GetTempPath();
		string sSchema = Path.Combine(sFolder, "contacts.xsd");
		string sData = Path.Combine(sFolder, "contacts.xml");

		Siemens.Data.DataSet dataset = new Siemens.Data.DataSet("Phonebook");
		System.Data.DataTable contacts = new System.Data.DataTable("Contact");
		dataset.Tables.Add(contacts);
		Siemens.Data.DataTable table = (Siemens.Data.DataTable) dataset.Tables["Contact"];
		table.Columns.Add("Name", typeof(string));
		table.Columns.Add("Extension", typeof(int));
		table.AddPrimaryKey("Contact_Id", true, false, true);
		table.Rows.Add("Alice", 4711);
		table.Rows.Add("Bob", 4712);
		dataset.WriteXmlSchema(sSchema);
		dataset.WriteXml(sData);
		Console.WriteLine("Saved " + table.Rows.Count + " rows to " + sData);

		Siemens.Data.DataSet reloaded = new Siemens.Data.DataSet();
		// The schema is read first, so the table has its columns and key before the data rows are
		// loaded.
		reloaded.ReadXmlSchema(sSchema);
		reloaded.ReadXml(sData);
		Siemens.Data.DataTable tableReloaded = (Siemens.Data.DataTable) reloaded.Tables["Contact"];
		Console.WriteLine("Reloaded " + tableReloaded.GetType().FullName + " '" + tableReloaded.TableName + "', key " + tableReloaded.PrimaryKey[0].ColumnName);
		foreach(System.Data.DataRow row in tableReloaded.Rows)
		{
			Console.WriteLine("  " + Siemens.Data.Convert.ToInt32(row, "Contact_Id", 0) + " " + Siemens.Data.Convert.ToString(row, "Name", "?") + " " + Siemens.Data.Convert.ToInt32(row, "Extension", 0) + " " + row.RowState);
		}

		// After AcceptChanges the loaded rows count as unchanged, so GetChanges afterwards holds
		// only the edited row.
		reloaded.AcceptChanges();
		tableReloaded.Rows.Find(2)["Extension"] = 4799;
		System.Data.DataRow changed = tableReloaded.GetChanges().Rows[0];
		Console.WriteLine("Changed rows after one edit: " + tableReloaded.GetChanges().Rows.Count + " (" + changed["Name"] + " " + changed["Extension", System.Data.DataRowVersion.Original] + " -> " + changed["Extension"] + ")");

		Siemens.Data.DataManager manager = new Siemens.Data.DataManager("Phonebook", "");
		manager.Add(tableReloaded);
		manager.Add(tableReloaded);
		Console.WriteLine("Manager " + manager.Text + " holds " + manager.Items.Length + " table(s)");
	}
}
