/*
 * Names a trigger value as an immutable id/text pair, compared by both strings through Equals, ==
 * and !=. The hash is fixed at construction from "id::text".
 */
using System;

namespace Siemens.OptiClient.TellMeWhenService{

	public class TriggerValue
	{
		private string id;

		private string text;

		private int hashCode;

		public string ID{get{return id;}}

		public string Text{get{return text;}}

		public TriggerValue(string id, string text)
		{
			// Null arguments are refused, so the string comparisons and the stored hash never deal
			// with a null field.
			if(id == null) {
				throw new NullReferenceException("The id parameter must not be null.");}
			if(text == null) {
				throw new NullReferenceException("The text parameter must not be null.");}
			
			this.id = id;    
			this.text = text;   
			// Joining with "::" ties the hash to both parts, consistent with equality requiring ID
			// and Text to match.
			string value = id + "::" + text;
			this.hashCode = value.GetHashCode();
		}

		public override bool Equals(object obj){
			if(obj is TriggerValue)
				return this == (TriggerValue)obj;
			else	
				return	false;
		}

		public override int GetHashCode(){
			return hashCode;
		}

		public static bool operator == (TriggerValue a, TriggerValue b){
			// Both non-null compare by content, both null count as equal, and a mix is unequal.
			if((object)a != null && (object)b != null){
				return a.ID==b.ID && a.Text==b.Text;}
			else if((object)a == null && (object)b == null)
				return true;
			else
				return false;
		}

		public static bool operator != (TriggerValue a, TriggerValue b){
			return !(a==b);
		}
	}
}
