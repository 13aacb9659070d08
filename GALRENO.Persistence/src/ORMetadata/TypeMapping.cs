using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using GALRENO.UniformAppServices;

namespace GALRENO.Persistence.ORMetadata
{
	/// <summary>
	/// How one type is stored: its table, each persisted member's column, its key members, its
	/// child collections and the code-text members filled on retrieval. Read from the
	/// ORMapping.xml resource embedded in the type's assembly:
	/// &lt;ORMapping&gt;&lt;Type name="Ns.Class" table="TABLE"&gt;
	///   &lt;Member name="KeyVal" column="KEYVAL" key="true" /&gt;
	///   &lt;Member name="RefVal" column="REFVAL" counter="REFCOUNTER" syntax="YY/#####" /&gt;
	///   &lt;Child name="Contacts" type="Ns.Contact" parentMember="ApplicationKeyVal" /&gt;
	///   &lt;CodeText name="Status_Text" codeMember="Status" codeList="STATUS" /&gt;
	/// &lt;/Type&gt;&lt;/ORMapping&gt;
	/// </summary>
	public class TypeMapping
	{
		public const string RESOURCE_NAME = "ORMapping.xml";

		private static Hashtable m_mappings = new Hashtable();
		private static Hashtable m_loadedAssemblies = new Hashtable();

		private string m_tableName;
		private ArrayList m_members = new ArrayList();
		private ArrayList m_keyMembers = new ArrayList();
		private ArrayList m_children = new ArrayList();
		private ArrayList m_codeTexts = new ArrayList();

		private TypeMapping(Type type, XmlElement element)
		{
			m_tableName = element.GetAttribute("table");
			foreach (XmlElement child in element.SelectNodes("Member"))
			{
				MemberMapping member = new MemberMapping(type, child.GetAttribute("name"), child.GetAttribute("column"));
				member.Counter = child.GetAttribute("counter");
				member.Syntax = child.GetAttribute("syntax");
				m_members.Add(member);
				if (child.GetAttribute("key") == "true")
				{
					m_keyMembers.Add(member);
				}
			}
			foreach (XmlElement child in element.SelectNodes("Child"))
			{
				Type elementType = type.Assembly.GetType(child.GetAttribute("type"));
				m_children.Add(new ChildMapping(new MemberMapping(type, child.GetAttribute("name"), null), elementType, child.GetAttribute("parentMember")));
			}
			foreach (XmlElement child in element.SelectNodes("CodeText"))
			{
				m_codeTexts.Add(new CodeTextMapping(new MemberMapping(type, child.GetAttribute("name"), null), new MemberMapping(type, child.GetAttribute("codeMember"), null), child.GetAttribute("codeList")));
			}
		}

		public string TableName
		{
			get { return m_tableName; }
		}

		/// <summary>
		/// MemberMapping items, in the order of the mapping.
		/// </summary>
		public ArrayList Members
		{
			get { return m_members; }
		}

		public ArrayList KeyMembers
		{
			get { return m_keyMembers; }
		}

		public ArrayList Children
		{
			get { return m_children; }
		}

		public ArrayList CodeTexts
		{
			get { return m_codeTexts; }
		}

		/// <summary>
		/// The member mapped to the column, or null.
		/// </summary>
		public MemberMapping FindMemberByColumn(string column)
		{
			foreach (MemberMapping member in m_members)
			{
				if (String.Compare(member.Column, column, true) == 0)
				{
					return member;
				}
			}
			return null;
		}

		/// <summary>
		/// The mapping of a type, from its assembly's ORMapping.xml.
		/// </summary>
		/// <exception cref="UniformException">The type is not mapped.</exception>
		public static TypeMapping GetTypeMapping(Type type)
		{
			lock (m_mappings)
			{
				if (!m_loadedAssemblies.Contains(type.Assembly))
				{
					LoadAssemblyMappings(type.Assembly);
					m_loadedAssemblies[type.Assembly] = true;
				}
				TypeMapping mapping = (TypeMapping)m_mappings[type];
				if (mapping == null)
				{
					throw new UniformException("No persistence mapping exists for the type " + type.FullName + ".");
				}
				return mapping;
			}
		}

		private static void LoadAssemblyMappings(Assembly assembly)
		{
			Stream stream = assembly.GetManifestResourceStream(RESOURCE_NAME);
			if (stream == null)
			{
				return;
			}
			XmlDocument document = new XmlDocument();
			using (stream)
			{
				document.Load(stream);
			}
			foreach (XmlElement element in document.DocumentElement.SelectNodes("Type"))
			{
				Type type = assembly.GetType(element.GetAttribute("name"));
				m_mappings[type] = new TypeMapping(type, element);
			}
		}
	}

	/// <summary>
	/// A persisted field or property of a mapped type. A reference member names the counter and
	/// the syntax its new values are made by (attributes counter and syntax).
	/// </summary>
	public class MemberMapping
	{
		private string m_name;
		private string m_column;
		private string m_counter = "";
		private string m_syntax = "";
		private FieldInfo m_field;
		private PropertyInfo m_property;

		public MemberMapping(Type type, string name, string column)
		{
			m_name = name;
			m_column = column;
			m_field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
			if (m_field == null)
			{
				m_property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
				if (m_property == null)
				{
					throw new UniformException("The mapped member " + type.FullName + "." + name + " does not exist.");
				}
			}
		}

		public string Name
		{
			get { return m_name; }
		}

		public string Column
		{
			get { return m_column; }
		}

		public string Counter
		{
			get { return m_counter; }
			set { m_counter = value; }
		}

		public string Syntax
		{
			get { return m_syntax; }
			set { m_syntax = value; }
		}

		public Type MemberType
		{
			get { return m_field != null ? m_field.FieldType : m_property.PropertyType; }
		}

		public object GetValue(object target)
		{
			return m_field != null ? m_field.GetValue(target) : m_property.GetValue(target, null);
		}

		public void SetValue(object target, object value)
		{
			if (m_field != null)
			{
				m_field.SetValue(target, value);
			}
			else
			{
				m_property.SetValue(target, value, null);
			}
		}
	}

	/// <summary>
	/// A child collection: the member holding it, the element type and the element's member that
	/// holds the parent's key.
	/// </summary>
	public class ChildMapping
	{
		private MemberMapping m_member;
		private Type m_elementType;
		private string m_parentMember;

		public ChildMapping(MemberMapping member, Type elementType, string parentMember)
		{
			m_member = member;
			m_elementType = elementType;
			m_parentMember = parentMember;
		}

		public MemberMapping Member
		{
			get { return m_member; }
		}

		public Type ElementType
		{
			get { return m_elementType; }
		}

		public string ParentMember
		{
			get { return m_parentMember; }
		}
	}

	/// <summary>
	/// A text member filled on retrieval with the text of its code member's value in a code list.
	/// </summary>
	public class CodeTextMapping
	{
		private MemberMapping m_member;
		private MemberMapping m_codeMember;
		private string m_codeList;

		public CodeTextMapping(MemberMapping member, MemberMapping codeMember, string codeList)
		{
			m_member = member;
			m_codeMember = codeMember;
			m_codeList = codeList;
		}

		public MemberMapping Member
		{
			get { return m_member; }
		}

		public MemberMapping CodeMember
		{
			get { return m_codeMember; }
		}

		public string CodeList
		{
			get { return m_codeList; }
		}
	}
}
