/*
 * Defines an immutable id/text pair compared by value. Equals, == and != compare ID and Text, and
 * the hash is computed once in the constructor from both strings joined with "::".
 */
using System;

namespace Siemens.OptiClient.TellMeWhenService {

	public class TellMeWhenNotificationType
	{

		private string id;

		private string text;

		private int hashCode;

		public string ID{get{return id;}}

		public string Text{get{return text;}}

		public TellMeWhenNotificationType(string id, string text){
			if(id == null){
				// Rejecting null id or text keeps the comparisons and the precomputed hash from
				// ever seeing a null field.
				throw new NullReferenceException("The id parameter must not be null.");}
			if(text == null){
				throw new NullReferenceException("The text parameter must not be null.");}
			this.id = id;    
			this.text = text;   
			string value = id + "::" + text;
			this.hashCode = value.GetHashCode();
		}



		public override bool Equals(object obj){
			if(obj is TellMeWhenNotificationType)
				return this == (TellMeWhenNotificationType)obj;
			else	
				return	false;
		}

		public override int GetHashCode(){
			return hashCode;
		}

		public static bool operator == (TellMeWhenNotificationType a, TellMeWhenNotificationType b){
			// Casting to object avoids recursing into this operator. Two nulls are equal; one null
			// against a non-null is not.
			if((object)a != null && (object)b != null){
				return a.ID==b.ID && a.Text==b.Text;}
			else if((object)a == null && (object)b == null){
				return true;}
			else{
				return false;}
		}

		public static bool operator != (TellMeWhenNotificationType a, TellMeWhenNotificationType b){
			return !(a==b);
		}

	}

}
