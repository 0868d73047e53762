/*
 * Wraps the shared Diagnostics.Trace writer for one category and module, so callers trace without
 * repeating those values. Every output method first checks Diagnostics.Trace.Active, so nothing is
 * formatted or concatenated while tracing is off. Each line is a prefix from GetPrefix naming
 * module and method, followed by the message. Enter and Leave add an (E) or (L) marker to show
 * method entry and exit. Format-string overloads go through GetFormattedString, which turns a bad
 * format into a readable trace line instead of throwing.
 */
using System;
using System.Text;

namespace Siemens.Platform
{
	public class Trace
	{
		private string _category = "";
		private string _module = "";

		/// <summary>
		/// The category is passed with every Diagnostics.Trace.WriteLine call, while the module
		/// only feeds the bracketed prefix.
		/// </summary>
		public Trace(string category, string module)
		{
			_category = category;
			_module = module;
		}


		public Boolean IsActive
		{
			get { return Diagnostics.Trace.Active; }
		}

		public void WriteLine(string message)
		{
			if (Diagnostics.Trace.Active)
			{
				Diagnostics.Trace.WriteLine(GetPrefix("") + message, _category);
			}
		}

		public void WriteLine(string method, string message)
		{
			if (Diagnostics.Trace.Active)
			{
				Diagnostics.Trace.WriteLine(GetPrefix(method) + message, _category);
			}
		}

		public void WriteLine(string method, string formatString, params object[] args)
		{
			if (Diagnostics.Trace.Active)
			{
				Diagnostics.Trace.WriteLine(GetPrefix(method) + GetFormattedString(formatString, args), _category);
			}
		}

		/// <summary>
		/// A null value writes nothing here, whereas Enter and Leave with a null value still write
		/// their bare marker.
		/// </summary>
		public void WriteLine(string method, object value)
		{
			if (value != null && Diagnostics.Trace.Active)
			{
				Diagnostics.Trace.WriteLine(GetPrefix(method) + value.ToString(), _category);
			}
		}

		public void WriteLine(object value)
		{
			if (value != null && Diagnostics.Trace.Active)
			{
				Diagnostics.Trace.WriteLine(GetPrefix("") + value.ToString(), _category);
			}
		}


		public void Enter(string methodName)
		{
			if (Diagnostics.Trace.Active)
			{
				WriteLine(methodName, "(E)");
			}
		}

		public void Enter(string methodName, string message)
		{
			if (Diagnostics.Trace.Active)
			{
				WriteLine(methodName, "(E) - " + message);
			}
		}

		public void Enter(string methodName, object value)
		{
			if (Diagnostics.Trace.Active)
			{
				if (value != null)
				{
					WriteLine(methodName, "(E) - " + value.ToString());
				}
				else
				{
					WriteLine(methodName, "(E)");
				}
			}
		}

		public void Enter(string methodName, string formatString, params object[] args)
		{
			if (Diagnostics.Trace.Active)
			{
				Diagnostics.Trace.WriteLine(GetPrefix(methodName) + "(E) - " +
											 GetFormattedString(formatString, args), _category);
			}
		}


		public void Leave(string methodName)
		{
			if (Diagnostics.Trace.Active)
			{
				WriteLine(methodName, "(L)");
			}
		}

		public void Leave(string methodName, string message)
		{
			if (Diagnostics.Trace.Active)
			{
				WriteLine(methodName, "(L) - " + message);
			}
		}

		public void Leave(string methodName, object value)
		{
			if (Diagnostics.Trace.Active)
			{
				if (value != null)
				{
					WriteLine(methodName, "(L) - " + value.ToString());
				}
				else
				{
					WriteLine(methodName, "(L)");
				}
			}
		}

		public void Leave(string methodName, string formatString, params object[] args)
		{
			if (Diagnostics.Trace.Active)
			{
				Diagnostics.Trace.WriteLine(GetPrefix(methodName) + "(L) - " +
											 GetFormattedString(formatString, args), _category);
			}
		}



		private string GetFormattedString(string formatString, params object[] args)
		{
			// An empty format gives an empty message even when arguments are given. A null args
			// array returns the format untouched, so its braces stay literal.
			if (String.IsNullOrEmpty(formatString)) return "";
			if (args == null) return formatString;

			// Null arguments are replaced with "NULL" in place, so an array passed directly by the
			// caller is changed too.
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == null)
				{
					args[i] = "NULL";
				}
			}

			// Example: format "{0} of {1}" with args [5] throws in String.Format. The result is
			// then "TraceException: formatString = '{0} of {1}'  args = [ 0: 5 ] -
			// exception.Message = '...'".
			try
			{
				return String.Format(formatString, args);
			}
			catch (Exception exc)
			{
				StringBuilder builder = new StringBuilder(" args = [");

				for (int i = 0; i < args.Length; i++)
				{
					builder.Append(" ");
					builder.Append(i.ToString());
					builder.Append(": ");

					if (args[i] == null)
					{
						builder.Append("NULL");
					}
					else
					{
						builder.Append(args[i].ToString());
					}

					builder.Append(" ");
				}

				builder.Append("]");

				formatString = "TraceException: formatString = '" + formatString + "' " + builder.ToString() + " - exception.Message = '" + exc.Message + "'";

				// The exception is reported through Failure.DoException only under an attached
				// debugger. Otherwise only the trace text records it.
				if (System.Diagnostics.Debugger.IsAttached)
				{
					Diagnostics.Failure.DoException(exc, "Trace.GetFormattedString()");
				}
			}

			return formatString;
		}

		/// <summary>
		/// Examples: module "Db" and method "Open" give "[Db.Open]  ", and module only gives "[Db]
		/// ". Method only gives "[.Open]  ", because the builder already holds the bracket. Both
		/// empty give "", so no brackets are written.
		/// </summary>
		private string GetPrefix(string methodName)
		{
			bool hasModule = !String.IsNullOrEmpty(_module);
			bool hasMethod = !String.IsNullOrEmpty(methodName);

			if (!hasModule && !hasMethod)
			{
				return "";
			}

			StringBuilder builder = new StringBuilder("[");

			if (hasModule)
			{
				builder.Append(_module);
			}

			if (hasMethod)
			{
				if (builder.Length > 0) builder.Append(".");
				builder.Append(methodName);
			}

			builder.Append("]  ");
			return builder.ToString();
		}
	}
}
