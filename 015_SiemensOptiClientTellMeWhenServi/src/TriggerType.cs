/*
 * Names a trigger as an immutable id/text pair. Two instances are equal under Equals and == when
 * both strings match, and their shared hash is computed once from "id::text".
 */
using System;

namespace Siemens.OptiClient.TellMeWhenService{

	public class TriggerType
	{
		private string id;

		private string text;

		private int hashCode;

		public string ID{get{return id;}}

		public string Text{get{return text;}}
			
		public TriggerType(string id, string text){
			
			// Throwing here guarantees both fields are non-null for the life of the object.
			if(id == null) {
				throw new NullReferenceException("The id parameter must not be null.");}
			if(text == null) {
				throw new NullReferenceException("The text parameter must not be null.");}
			
			this.id = id;    
			this.text = text;   
			// For example, two TriggerType("1","On") instances get the same hash and compare
			// equal, while TriggerType("1","Off") differs because Text differs.
			string value = id + "::" + text;
			this.hashCode = value.GetHashCode();
		}

		public override bool Equals(object obj){
			if(obj is TriggerType)
				return this == (TriggerType)obj;
			else	
				return	false;
		}

		public override int GetHashCode(){
			return hashCode;
		}

		public static bool operator == (TriggerType a, TriggerType b){
			// Casting to object checks for null without recursing into this operator.
			if((object)a != null && (object)b != null){
				return a.ID==b.ID && a.Text==b.Text;}
			else if((object)a == null && (object)b == null)
				return true;
			else
				return false;
		}

		public static bool operator != (TriggerType a, TriggerType b){
			return !(a==b);
		}
	}
}
