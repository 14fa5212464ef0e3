/*
 * Describes one rule used when recognising document types. It is shaped for XmlSerializer, so a
 * rule is a single element whose name, pattern, match, replacement and processing attributes fill
 * the five properties. The class only holds these values; applying the pattern and the replacement
 * is left to other code.
 */
using System.Xml.Serialization;
using Ixririo.EvleVo.Model;

namespace EvleVo.ProofRead.Model
{
	/// <summary>
	/// 文献类型识别的规则描述类
	/// </summary>
	public class FieldPattern
	{
		private string _Name;
		/// <summary>
		/// 选项名
		/// </summary>
		[XmlAttribute("name")]
		public string Name { get { return _Name; } set { _Name = value; } }

		private string _Pattern;
		/// <summary>
		/// 模式
		/// </summary>
		[XmlAttribute("pattern")]
		public string Pattern { get { return _Pattern; } set { _Pattern = value; } }

		private FieldMatchMode _Match;
		/// <summary>
		/// 匹配方式
		/// </summary>
		[XmlAttribute("match")]
		public FieldMatchMode Match { get { return _Match; } set { _Match = value; } }

		private string _Replacement;
		/// <summary>
		/// 替换结果
		/// </summary>
		[XmlAttribute("replacement")]
		public string Replacement { get { return _Replacement; } set { _Replacement = value; } }

		private FieldProcessing _Processing;
		/// <summary>
		/// 替换方式
		/// </summary>
		[XmlAttribute("processing")]
		public FieldProcessing Processing { get { return _Processing; } set { _Processing = value; } }
	}
}
