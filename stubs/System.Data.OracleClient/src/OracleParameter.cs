// Stand-in for the Oracle client: named parameters (":name" in the SQL), bound by SQLite.
using System;
using System.Collections;

namespace System.Data.OracleClient
{
	public enum OracleType
	{
		Char,
		DateTime,
		Number,
		VarChar
	}

	public sealed class OracleParameter
	{
		private string m_ParameterName;
		private OracleType m_OracleType;
		private object m_Value;

		public OracleParameter(string parameterName, OracleType oracleType)
		{
			m_ParameterName = parameterName;
			m_OracleType = oracleType;
		}

		public string ParameterName
		{
			get { return m_ParameterName; }
		}

		public OracleType OracleType
		{
			get { return m_OracleType; }
		}

		public object Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}
	}

	public sealed class OracleParameterCollection : IEnumerable
	{
		private ArrayList m_Parameters = new ArrayList();

		public OracleParameter Add(string parameterName, OracleType oracleType)
		{
			OracleParameter parameter = new OracleParameter(parameterName, oracleType);
			m_Parameters.Add(parameter);
			return parameter;
		}

		public OracleParameter AddWithValue(string parameterName, object value)
		{
			OracleParameter parameter = Add(parameterName, OracleType.VarChar);
			parameter.Value = value;
			return parameter;
		}

		public int Count
		{
			get { return m_Parameters.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return m_Parameters.GetEnumerator();
		}
	}
}
