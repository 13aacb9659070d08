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
		public const string ResourceName = "ORMapping.xml";

		private static Hashtable m_Mappings = new Hashtable();
		private static Hashtable m_LoadedAssemblies = new Hashtable();

		private Type m_Type;
		private string m_TableName;
		private ArrayList m_Members = new ArrayList();
		private ArrayList m_KeyMembers = new ArrayList();
		private ArrayList m_Children = new ArrayList();
		private ArrayList m_CodeTexts = new ArrayList();

		private TypeMapping(Type type, XmlElement element)
		{
			m_Type = type;
			m_TableName = element.GetAttribute("table");
			foreach (XmlElement child in element.SelectNodes("Member"))
			{
				MemberMapping member = new MemberMapping(type, child.GetAttribute("name"), child.GetAttribute("column"));
				member.Counter = child.GetAttribute("counter");
				member.Syntax = child.GetAttribute("syntax");
				m_Members.Add(member);
				if (child.GetAttribute("key") == "true")
				{
					m_KeyMembers.Add(member);
				}
			}
			foreach (XmlElement child in element.SelectNodes("Child"))
			{
				Type elementType = FindType(type.Assembly, child.GetAttribute("type"));
				m_Children.Add(new ChildMapping(new MemberMapping(type, child.GetAttribute("name"), null), elementType, child.GetAttribute("parentMember")));
			}
			foreach (XmlElement child in element.SelectNodes("CodeText"))
			{
				m_CodeTexts.Add(new CodeTextMapping(new MemberMapping(type, child.GetAttribute("name"), null), new MemberMapping(type, child.GetAttribute("codeMember"), null), child.GetAttribute("codeList")));
			}
		}

		public Type MappedType
		{
			get { return m_Type; }
		}

		public string TableName
		{
			get { return m_TableName; }
		}

		/// <summary>
		/// MemberMapping items, in the order of the mapping.
		/// </summary>
		public ArrayList Members
		{
			get { return m_Members; }
		}

		public ArrayList KeyMembers
		{
			get { return m_KeyMembers; }
		}

		public ArrayList Children
		{
			get { return m_Children; }
		}

		public ArrayList CodeTexts
		{
			get { return m_CodeTexts; }
		}

		/// <summary>
		/// The member mapped to the column, or null.
		/// </summary>
		public MemberMapping FindMemberByColumn(string column)
		{
			foreach (MemberMapping member in m_Members)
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
			lock (m_Mappings)
			{
				if (!m_LoadedAssemblies.Contains(type.Assembly))
				{
					LoadAssemblyMappings(type.Assembly);
					m_LoadedAssemblies[type.Assembly] = true;
				}
				TypeMapping mapping = (TypeMapping)m_Mappings[type];
				if (mapping == null)
				{
					throw new UniformException("No persistence mapping exists for the type " + type.FullName + ".");
				}
				return mapping;
			}
		}

		private static void LoadAssemblyMappings(Assembly assembly)
		{
			Stream stream = assembly.GetManifestResourceStream(ResourceName);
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
				Type type = FindType(assembly, element.GetAttribute("name"));
				m_Mappings[type] = new TypeMapping(type, element);
			}
		}

		private static Type FindType(Assembly assembly, string name)
		{
			Type type = assembly.GetType(name);
			if (type == null)
			{
				type = Type.GetType(name, true);
			}
			return type;
		}
	}

	/// <summary>
	/// A persisted field or property of a mapped type. A reference member names the counter and
	/// the syntax its new values are made by (attributes counter and syntax).
	/// </summary>
	public class MemberMapping
	{
		private string m_Name;
		private string m_Column;
		private string m_Counter = "";
		private string m_Syntax = "";
		private FieldInfo m_Field;
		private PropertyInfo m_Property;

		public MemberMapping(Type type, string name, string column)
		{
			m_Name = name;
			m_Column = column;
			m_Field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
			if (m_Field == null)
			{
				m_Property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
				if (m_Property == null)
				{
					throw new UniformException("The mapped member " + type.FullName + "." + name + " does not exist.");
				}
			}
		}

		public string Name
		{
			get { return m_Name; }
		}

		public string Column
		{
			get { return m_Column; }
		}

		public string Counter
		{
			get { return m_Counter; }
			set { m_Counter = value; }
		}

		public string Syntax
		{
			get { return m_Syntax; }
			set { m_Syntax = value; }
		}

		public Type MemberType
		{
			get { return m_Field != null ? m_Field.FieldType : m_Property.PropertyType; }
		}

		public object GetValue(object target)
		{
			return m_Field != null ? m_Field.GetValue(target) : m_Property.GetValue(target, null);
		}

		public void SetValue(object target, object value)
		{
			if (m_Field != null)
			{
				m_Field.SetValue(target, value);
			}
			else
			{
				m_Property.SetValue(target, value, null);
			}
		}
	}

	/// <summary>
	/// A child collection: the member holding it, the element type and the element's member that
	/// holds the parent's key.
	/// </summary>
	public class ChildMapping
	{
		private MemberMapping m_Member;
		private Type m_ElementType;
		private string m_ParentMember;

		public ChildMapping(MemberMapping member, Type elementType, string parentMember)
		{
			m_Member = member;
			m_ElementType = elementType;
			m_ParentMember = parentMember;
		}

		public MemberMapping Member
		{
			get { return m_Member; }
		}

		public Type ElementType
		{
			get { return m_ElementType; }
		}

		public string ParentMember
		{
			get { return m_ParentMember; }
		}
	}

	/// <summary>
	/// A text member filled on retrieval with the text of its code member's value in a code list.
	/// </summary>
	public class CodeTextMapping
	{
		private MemberMapping m_Member;
		private MemberMapping m_CodeMember;
		private string m_CodeList;

		public CodeTextMapping(MemberMapping member, MemberMapping codeMember, string codeList)
		{
			m_Member = member;
			m_CodeMember = codeMember;
			m_CodeList = codeList;
		}

		public MemberMapping Member
		{
			get { return m_Member; }
		}

		public MemberMapping CodeMember
		{
			get { return m_CodeMember; }
		}

		public string CodeList
		{
			get { return m_CodeList; }
		}
	}
}
