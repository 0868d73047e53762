/*
 * Checks the workpoint message documents. StatusDocument fills named items in its file and saves
 * them. ReadItemReplyDocument and WriteItemReplyDocument turn a message into a reply by setting
 * the ReasonForContact text and keeping a single ItemList. Each test writes its XML to a temp file
 * and deletes the file at the end.
 */
using System.IO;
using System.Xml;
using Xunit;

namespace Siemens.OptiClient.Dlc.Tests
{
	public class DocumentTests
	{
		private static string WriteFile(string sXml)
		{
			string sFile = Path.GetTempFileName();
			File.WriteAllText(sFile, sXml);
			return sFile;
		}

		[Fact]
		public void StatusDocumentSavesItsItemsToTheFile()
		{
			// The file lists two items by name, and the setters fill only items that exist.
			string sFile = WriteFile("<WorkpointMessage><Message><ItemList><Item name='file-deployment-status'/><Item name='software-version'/></ItemList></Message></WorkpointMessage>");
			try
			{
				StatusDocument status = new StatusDocument(sFile);
				Assert.True(status.IsValid());
				status.SetDeploymentStatus("deployed");
				status.SetSoftwareVersion("1.0");
				// There is no error item in this file, so this text is dropped.
				status.SetError("ignored, no such item");
				status.Save();

				StatusDocument reloaded = new StatusDocument(sFile);
				Assert.Equal("deployed", reloaded.GetDeploymentStatus());
				Assert.Equal("1.0", reloaded.GetSoftwareVersion());
				Assert.DoesNotContain("ignored", reloaded.GetContent());

				// Broken XML makes IsValid false instead of throwing.
				File.WriteAllText(sFile, "<WorkpointMessage>");
				Assert.False(new StatusDocument(sFile).IsValid());
			}
			finally
			{
				File.Delete(sFile);
			}
			// Once the file is deleted, a reply document can't be built from its path.
			Assert.Throws<FileNotFoundException>(() => new ReadItemReplyDocument(sFile));
		}

		[Fact]
		public void ReplyDocumentsListTheirItemsOnce()
		{
			string sFile = WriteFile("<WorkpointMessage><Message><ReasonForContact/></Message></WorkpointMessage>");
			try
			{
				ReadItemReplyDocument read = new ReadItemReplyDocument(sFile);
				Assert.True(read.AddItem("dcmp-url", "http://dls"));
				// The optional third argument is written as the item's index attribute.
				Assert.True(read.AddItem("line", "4711", "2"));
				// SetErrorItem marks the existing item as failed and adds none, so there are still
				// two items.
				read.SetErrorItem("dcmp-url");
				XmlDocument readDocument = new XmlDocument();
				readDocument.LoadXml(read.GetContent());
				Assert.Equal("ReadItems", readDocument.SelectSingleNode("WorkpointMessage/Message/ReasonForContact").InnerText);
				XmlNodeList items = readDocument.SelectNodes("WorkpointMessage/Message/ItemList/Item");
				Assert.Equal(2, items.Count);
				Assert.Equal("failed", ((XmlElement) items[0]).GetAttribute("status"));
				Assert.Equal("2", ((XmlElement) items[1]).GetAttribute("index"));

				WriteItemReplyDocument write = new WriteItemReplyDocument(sFile);
				write.ChangeRFCStatusAttribute("done");
				write.AddErrorItem("dcmp-interval");
				// The error item and the added item share one ItemList.
				write.AddItem("dcmp-enable", "true");
				XmlDocument writeDocument = new XmlDocument();
				writeDocument.LoadXml(write.GetContent());
				XmlElement reason = (XmlElement) writeDocument.SelectSingleNode("WorkpointMessage/Message/ReasonForContact");
				Assert.Equal("WriteItems", reason.InnerText);
				Assert.Equal("done", reason.GetAttribute("status"));
				Assert.Single(writeDocument.SelectNodes("WorkpointMessage/Message/ItemList"));
				Assert.Equal(2, writeDocument.SelectNodes("WorkpointMessage/Message/ItemList/Item").Count);
			}
			finally
			{
				File.Delete(sFile);
			}
		}
	}
}
