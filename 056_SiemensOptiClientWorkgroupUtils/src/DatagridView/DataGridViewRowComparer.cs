namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
#region Imports

using System.Collections;
using Siemens.OptiClient.ConferenceService;

#endregion Imports

/// <summary>
/// Orders grid rows so that a conference row comes before its member rows, and header rows are
/// placed by their grouping.
/// </summary>
public class DataGridViewRowComparer : IComparer
	{
	/// <summary/>
	public DataGridViewRowComparer ()
		{
		}

	#region IComparable<Member> Members

	private int Compare (Member a, Member b)
		{
		// Surely, both are equal.
		if (a == b)
			return 0;

		// Nulls go first in the list.
		if (null == a)
			return -1;
		if (null == b)
			return 1;

		int result;

		// Compare the text
		result = string.Compare (((MemberNew)(a)).Text, ((MemberNew)(b)).Text, true);

		if (0 == result)
			// Compare the Object ID.
			result = string.Compare (a.Id, b.Id, true);
		if (0 == result)
			// If all matches, use the hashcode.
			result = a.GetHashCode().CompareTo (b.GetHashCode());

		return result;
		}

	private int Compare (Conference a, Conference b)
		{
		// Surely, both are equal.
		if (a == b)
			return 0;

		// Nulls go first in the list.
		if (null == a)
			return -1;
		if (null == b)
			return 1;

		int result;

		// Compare the text
		result = string.Compare (a.Title, b.Title, true);
		if (0 == result)
			{
			// The PIN breaks ties between conferences that share a title, ignoring case.
			result = string.Compare(a.Pin, b.Pin, true);
			if (0 == result)
					// If all matches, use the hashcode.
				result = a.GetHashCode().CompareTo(b.GetHashCode());
			}
		
		return result;
		}

	#endregion

	#region IComparer Members

	/// <summary/>
	public int Compare (object a, object b)
		{
		if (a == b)
			return 0;

		if (a is HeaderDataGridViewRow)
			{
			if (b is HeaderDataGridViewRow)
				return Compare (a as HeaderDataGridViewRow, b as HeaderDataGridViewRow);
			if (b is ConferenceDataGridViewRow)
				return Compare (a as HeaderDataGridViewRow, b as ConferenceDataGridViewRow);
			if (b is MemberDataGridViewRow)
				return Compare (a as HeaderDataGridViewRow, b as MemberDataGridViewRow);
			}
		if (a is ConferenceDataGridViewRow)
			{
			if (b is HeaderDataGridViewRow)
				return -Compare (b as HeaderDataGridViewRow, a as ConferenceDataGridViewRow);
			if (b is ConferenceDataGridViewRow)
				return Compare (a as ConferenceDataGridViewRow, b as ConferenceDataGridViewRow);
			if (b is MemberDataGridViewRow)
				return Compare (a as ConferenceDataGridViewRow, b as MemberDataGridViewRow);
			}
		if (a is MemberDataGridViewRow)
			{
			if (b is HeaderDataGridViewRow)
				return -Compare (b as HeaderDataGridViewRow, a as MemberDataGridViewRow);
			if (b is ConferenceDataGridViewRow)
				return -Compare (b as ConferenceDataGridViewRow, a as MemberDataGridViewRow);
			if (b is MemberDataGridViewRow)
				return Compare (a as MemberDataGridViewRow, b as MemberDataGridViewRow);
			}

		// Pairs of unknown row types always compare as "less", so the order is not symmetric for
		// them.
		return -1;
		}

	private int Compare (HeaderDataGridViewRow a, HeaderDataGridViewRow b)
		{
		// Surely, both are equal.
		if (a == b)
			return 0;

		// Nulls go first in the list.
		if (null == a)
			return -1;
		if (null == b)
			return 1;

		return a.ToString ().CompareTo (b.ToString ());
		}

	private int Compare (HeaderDataGridViewRow a, ConferenceDataGridViewRow b)
		{
		// Nulls go first in the list.
		if (null == a)
			return -1;
		if (null == b)
			return 1;

		// Contacts and Conferences headers sit above every conference row, and Workgroups or any
		// other header sits below.
		switch (a.Item)
			{
			case Grouping.Contacts:
			case Grouping.Conferences:
				return -1;
			case Grouping.Workgroups:
			default:
				return 1;
			}
		}

	private int Compare (ConferenceDataGridViewRow a, MemberDataGridViewRow b)
		{
		// Nulls go first in the list.
		if (null == a)
			return -1;
		if (null == b)
			return 1;

		// A member is placed by its conference, so it stays next to that conference's row.
		int result = Compare (a.Item, ((MemberNew)(b.Item)).Conference);
		// If the member belongs to this conference, the conference row goes first, directly above
		// its members.
		if (0 == result)
			return -1;

		return result;
		}

	private int Compare (ConferenceDataGridViewRow a, ConferenceDataGridViewRow b)
		{
		// Surely, both are equal.
		if (a == b)
			return 0;

		// Nulls go first in the list.
		if (null == a)
			return -1;
		if (null == b)
			return 1;

		return Compare (a.Item, b.Item);
		}

	private int Compare (MemberDataGridViewRow a, MemberDataGridViewRow b)
		{
		// Surely, both are equal.
		if (a == b)
			return 0;

		// Nulls go first in the list.
		if (null == a)
			return -1;
		if (null == b)
			return 1;

		// Members are grouped by conference first and sorted by their own text only within the
		// same conference.
		int result = Compare (((MemberNew)(a.Item)).Conference, ((MemberNew)(b.Item)).Conference);
		if (0 == result)
			result = Compare (a.Item, b.Item);


		return result;
		}

	#endregion

	}
}
