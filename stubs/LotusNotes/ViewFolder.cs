// Stand-in for the Lotus Notes directory wrapper (Dalvoro.LotusNotes.Directory): a view of a
// database. A view shows every document of the database, sorted by its first column; the column
// names one item or several joined by ':' (each value an entry of its own, as Notes shows
// multiple values). A key finds the documents with an entry that starts with it, ignoring case.
// A document's note id is its place in the database file, in hex (the first document is "1").
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;

namespace Dalvoro.LotusNotes.Directory
{
    /// <summary>
    /// A view of an opened database, searched by key.
    /// </summary>
    public class ViewFolder : IDisposable
    {
        private readonly XmlElement m_view;

        internal ViewFolder(XmlElement view)
        {
            m_view = view;
        }

        /// <summary>
        /// The items of the documents the key finds and each document's note id, each document
        /// once in view order, e.g. key "do" and fields {"FirstName", "LastName"} give
        /// [{FirstName=John, LastName=Doe, NoteID=1}]. No key finds nothing.
        /// </summary>
        public NameValueCollection[] Search(string sKey, string[] fields)
        {
            List<KeyValuePair<string, XmlElement>> listFound = new List<KeyValuePair<string, XmlElement>>();
            if (string.IsNullOrEmpty(sKey))
            {
                return new NameValueCollection[0];
            }
            foreach (XmlElement document in m_view.OwnerDocument.SelectNodes("/database/document"))
            {
                foreach (string sEntry in GetColumnValues(document))
                {
                    if (sEntry.StartsWith(sKey, StringComparison.OrdinalIgnoreCase))
                    {
                        listFound.Add(new KeyValuePair<string, XmlElement>(sEntry, document));
                        break;
                    }
                }
            }
            listFound.Sort(delegate(KeyValuePair<string, XmlElement> a, KeyValuePair<string, XmlElement> b) { return string.Compare(a.Key, b.Key, StringComparison.OrdinalIgnoreCase); });

            List<NameValueCollection> listResult = new List<NameValueCollection>();
            foreach (KeyValuePair<string, XmlElement> found in listFound)
            {
                NameValueCollection items = new NameValueCollection();
                items["NoteID"] = (found.Value.SelectNodes("preceding-sibling::document").Count + 1).ToString("X");
                foreach (string sField in fields)
                {
                    string sValue = GetItem(found.Value, sField);
                    if (sValue != null)
                    {
                        items[sField] = sValue;
                    }
                }
                listResult.Add(items);
            }
            return listResult.ToArray();
        }

        /// <summary>
        /// The fields the first document of the form (name or alias) in the view lacks; throws
        /// NotFoundNotesException when the view shows no document of the form.
        /// </summary>
        public string[] ValidateFields(string sFormName, string[] fields)
        {
            foreach (XmlElement document in m_view.OwnerDocument.SelectNodes("/database/document"))
            {
                if (!IsOfForm(document, sFormName))
                {
                    continue;
                }
                List<string> listMissing = new List<string>();
                foreach (string sField in fields)
                {
                    if (GetItem(document, sField) == null)
                    {
                        listMissing.Add(sField);
                    }
                }
                return listMissing.ToArray();
            }
            throw new NotFoundNotesException("No document of form '" + sFormName + "' in view '" + m_view.GetAttribute("name") + "'");
        }

        public void Dispose()
        {
        }

        private bool IsOfForm(XmlElement document, string sFormName)
        {
            string sForm = document.GetAttribute("form");
            foreach (XmlElement form in m_view.OwnerDocument.SelectNodes("/database/form"))
            {
                if ((form.GetAttribute("name") == sForm || form.GetAttribute("alias") == sForm)
                    && (form.GetAttribute("name") == sFormName || form.GetAttribute("alias") == sFormName))
                {
                    return true;
                }
            }
            return sForm == sFormName;
        }

        private List<string> GetColumnValues(XmlElement document)
        {
            List<string> listValues = new List<string>();
            XmlElement column = m_view.SelectSingleNode("column") as XmlElement;
            if (column != null)
            {
                foreach (string sItem in column.GetAttribute("itemname").Split(':'))
                {
                    string sValue = GetItem(document, sItem.Trim());
                    if (!string.IsNullOrEmpty(sValue))
                    {
                        listValues.Add(sValue);
                    }
                }
            }
            return listValues;
        }

        /// <summary>
        /// The text of the document's item; null when it has none.
        /// </summary>
        private static string GetItem(XmlElement document, string sName)
        {
            foreach (XmlElement item in document.SelectNodes("item"))
            {
                if (string.Equals(item.GetAttribute("name"), sName, StringComparison.OrdinalIgnoreCase))
                {
                    return item.InnerText;
                }
            }
            return null;
        }
    }
}
