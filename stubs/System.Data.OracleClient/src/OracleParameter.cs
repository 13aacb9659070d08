// Stand-in for the Oracle client: named parameters (":name" in the SQL), bound by SQLite.
using System;
using System.Collections;

namespace System.Data.OracleClient
{
	public enum OracleType
	{
		VarChar
	}

	public sealed class OracleParameter
	{
		private string m_parameterName;
		private object m_value;

		internal OracleParameter(string parameterName)
		{
			m_parameterName = parameterName;
		}

		public string ParameterName
		{
			get { return m_parameterName; }
		}

		public object Value
		{
			get { return m_value; }
			set { m_value = value; }
		}
	}

	public sealed class OracleParameterCollection : IEnumerable
	{
		private ArrayList m_parameters = new ArrayList();

		/// <summary>
		/// The OracleType argument is ignored in this stub, while the Oracle client sets it as the
		/// parameter's type.
		/// </summary>
		public OracleParameter Add(string parameterName, OracleType oracleType)
		{
			OracleParameter parameter = new OracleParameter(parameterName);
			m_parameters.Add(parameter);
			return parameter;
		}

		public OracleParameter AddWithValue(string parameterName, object value)
		{
			OracleParameter parameter = Add(parameterName, OracleType.VarChar);
			parameter.Value = value;
			return parameter;
		}

		public IEnumerator GetEnumerator()
		{
			return m_parameters.GetEnumerator();
		}
	}
}
