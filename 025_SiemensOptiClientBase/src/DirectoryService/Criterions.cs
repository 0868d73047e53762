using System.Collections;
using System.Collections.Generic;
using Siemens.Runtime;

namespace Siemens.OptiClient.DirectoryService
{
    /// <summary>
    /// The fields of a directory entry a search can name. Names that mean the same field are
    /// equal values: Name and LastName; Address, Street and PostalAddress; Company and
    /// CompanyName; Email, Email1 and Mail; OfficePhone and Telephone; Zip, ZIP and ZipCode.
    /// </summary>
    public enum Criterions
    {
        FullName,
        Name,
        LastName = Name,
        FirstName,
        DisplayName,
        JobTitle,
        Company,
        CompanyName = Company,
        Department,
        Address,
        Street = Address,
        PostalAddress = Address,
        City,
        Zip,
        ZIP = Zip,
        ZipCode = Zip,
        State,
        Country,
        Notice,
        RoomNumber,
        OfficeRoom,
        OfficeBuilding,
        Homepage,
        Email,
        Email1 = Email,
        Mail = Email,
        Email2,
        SIP,
        InternationalId,
        PhoneNumber,
        SearchNumber,
        MainPhone,
        OfficePhone,
        Telephone = OfficePhone,
        BusinessPhone,
        CompanyPhone,
        PrimaryPhone,
        OtherPhone,
        CallbackPhone,
        CarPhone,
        AssistantPhone,
        Home,
        PrivatePhone,
        Mobile,
        MobilePhone,
        Pager,
        ISDN,
        Telex,
        Voice,
        Work,
        Personal,
        Other,
        Fax,
        OfficeFax,
        BusinessFax,
        HomeFax,
        PrivateFax,
        MobileFax,
        OtherFax,
        Custom1,
        Custom2,
        Custom3
    }

    /// <summary>
    /// The and/or joining the criteria of a search.
    /// </summary>
    public enum Operation
    {
        And,
        Or
    }

    /// <summary>
    /// The texts shown for criteria, e.g. "Last name" for Criterions.Name.
    /// </summary>
    public static class ColumnNames
    {
        private static readonly Dictionary<Criterions, string> s_dictTexts = new Dictionary<Criterions, string>
        {
            { Criterions.FullName, "Full name" }, { Criterions.Name, "Last name" }, { Criterions.FirstName, "First name" },
            { Criterions.DisplayName, "Display name" }, { Criterions.JobTitle, "Job title" }, { Criterions.Company, "Company" },
            { Criterions.Department, "Department" }, { Criterions.Address, "Street" }, { Criterions.City, "City" },
            { Criterions.Zip, "Zip code" }, { Criterions.State, "State" }, { Criterions.Country, "Country" },
            { Criterions.Notice, "Notice" }, { Criterions.RoomNumber, "Room" }, { Criterions.OfficeRoom, "Office room" },
            { Criterions.OfficeBuilding, "Office building" }, { Criterions.Homepage, "Home page" }, { Criterions.Email, "E-mail" },
            { Criterions.Email2, "E-mail 2" }, { Criterions.InternationalId, "International number" }, { Criterions.PhoneNumber, "Phone number" },
            { Criterions.SearchNumber, "Phone number" }, { Criterions.MainPhone, "Main phone" }, { Criterions.OfficePhone, "Office phone" },
            { Criterions.BusinessPhone, "Business phone" }, { Criterions.CompanyPhone, "Company phone" }, { Criterions.PrimaryPhone, "Primary phone" },
            { Criterions.OtherPhone, "Other phone" }, { Criterions.CallbackPhone, "Callback" }, { Criterions.CarPhone, "Car phone" },
            { Criterions.AssistantPhone, "Assistant" }, { Criterions.Home, "Home" }, { Criterions.PrivatePhone, "Private phone" },
            { Criterions.Mobile, "Mobile" }, { Criterions.MobilePhone, "Mobile phone" }, { Criterions.OfficeFax, "Office fax" },
            { Criterions.BusinessFax, "Business fax" }, { Criterions.HomeFax, "Home fax" }, { Criterions.PrivateFax, "Private fax" },
            { Criterions.MobileFax, "Mobile fax" }, { Criterions.OtherFax, "Other fax" }
        };

        /// <summary>
        /// The text from the language file; without a text of its own a criterion shows its name,
        /// e.g. "Fax".
        /// </summary>
        public static string GetColumnName(Criterions eCriterion)
        {
            string sText;
            if (!s_dictTexts.TryGetValue(eCriterion, out sText))
            {
                sText = eCriterion.ToString();
            }
            return Lng.GetString("ColumnNames", eCriterion.ToString(), sText);
        }
    }

    /// <summary>
    /// A set of criteria, each once, in the order added.
    /// </summary>
    public class CriterionCollection : IEnumerable<Criterions>
    {
        private readonly List<Criterions> m_list = new List<Criterions>();

        /// <summary>
        /// The criteria a directory mapping offers for display, in the order shown.
        /// </summary>
        public static CriterionCollection Displayable
        {
            get
            {
                return new CriterionCollection(new Criterions[]
                {
                    Criterions.FullName, Criterions.Name, Criterions.FirstName, Criterions.City, Criterions.Zip,
                    Criterions.Street, Criterions.State, Criterions.Country, Criterions.Company, Criterions.Department,
                    Criterions.Notice, Criterions.RoomNumber, Criterions.Homepage, Criterions.MainPhone, Criterions.OtherPhone,
                    Criterions.Fax, Criterions.Home, Criterions.OfficeFax, Criterions.OfficePhone, Criterions.HomeFax,
                    Criterions.Mobile, Criterions.Pager, Criterions.ISDN, Criterions.Telex, Criterions.Other,
                    Criterions.CallbackPhone, Criterions.CarPhone, Criterions.AssistantPhone, Criterions.Email
                });
            }
        }

        public CriterionCollection()
        {
        }

        public CriterionCollection(IEnumerable<Criterions> criterions)
        {
            foreach (Criterions eCriterion in criterions)
            {
                Add(eCriterion);
            }
        }

        /// <summary>
        /// The keys of a mapping from criteria to directory attributes.
        /// </summary>
        public CriterionCollection(IDictionary<Criterions, string> mapping)
        :   this(mapping.Keys)
        {
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public void Add(Criterions eCriterion)
        {
            if (!m_list.Contains(eCriterion))
            {
                m_list.Add(eCriterion);
            }
        }

        public bool Contains(Criterions eCriterion)
        {
            return m_list.Contains(eCriterion);
        }

        /// <summary>
        /// The criteria of this collection that the other one holds too, in this order.
        /// </summary>
        public CriterionCollection Intersection(CriterionCollection other)
        {
            CriterionCollection intersection = new CriterionCollection();
            foreach (Criterions eCriterion in m_list)
            {
                if (other.Contains(eCriterion))
                {
                    intersection.Add(eCriterion);
                }
            }
            return intersection;
        }

        public IEnumerator<Criterions> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// One search term for one criterion, e.g. Name = "Doe".
    /// </summary>
    public class SearchCriterion
    {
        private readonly Criterions m_eCriterionType;
        private readonly string m_sTerm;

        public SearchCriterion(Criterions eCriterionType, string sTerm)
        {
            m_eCriterionType = eCriterionType;
            m_sTerm = sTerm == null ? "" : sTerm;
        }

        public Criterions CriterionType
        {
            get { return m_eCriterionType; }
        }

        public string Term
        {
            get { return m_sTerm; }
        }
    }

    /// <summary>
    /// The search terms of a search, at most one per criterion, all to be met.
    /// </summary>
    public class SearchCriterionCollection : IEnumerable<SearchCriterion>
    {
        private readonly List<SearchCriterion> m_list = new List<SearchCriterion>();

        /// <summary>
        /// Adds the term; a term for the same criterion is replaced.
        /// </summary>
        public void Add(Criterions eCriterion, string sTerm)
        {
            m_list.RemoveAll(delegate(SearchCriterion c) { return c.CriterionType == eCriterion; });
            m_list.Add(new SearchCriterion(eCriterion, sTerm));
        }

        public bool ContainsKey(Criterions eCriterion)
        {
            return m_list.Exists(delegate(SearchCriterion c) { return c.CriterionType == eCriterion; });
        }

        /// <summary>
        /// The term of the criterion; null when there is none.
        /// </summary>
        public string this[Criterions eCriterion]
        {
            get
            {
                SearchCriterion found = m_list.Find(delegate(SearchCriterion c) { return c.CriterionType == eCriterion; });
                return found == null ? null : found.Term;
            }
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public IEnumerator<SearchCriterion> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The search terms for one directory, joined by Operation.
    /// </summary>
    public class SearchCriteria : Dictionary<Criterions, string>
    {
        private readonly Operation m_eOperation;

        public SearchCriteria(Operation eOperation)
        {
            m_eOperation = eOperation;
        }

        public Operation Operation
        {
            get { return m_eOperation; }
        }
    }

    /// <summary>
    /// What an asynchronous search looks for.
    /// </summary>
    public class SearchFilter
    {
        private readonly Operation m_eOperation;
        private readonly SearchCriteria m_searchCriteria;

        public SearchFilter(Operation eOperation, SearchCriteria searchCriteria)
        {
            m_eOperation = eOperation;
            m_searchCriteria = searchCriteria;
        }

        public Operation Operation
        {
            get { return m_eOperation; }
        }

        public SearchCriteria SearchCriteria
        {
            get { return m_searchCriteria; }
        }
    }
}
