//=============================================================================
//
//	Spec XML の読み込み : Resources のテキストアセットから行とキーの値を取り出す
//		<Specs><row name="..." key="value" ... />...</Specs>  (属性、または子要素)
//
//=============================================================================

using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads the rows of a spec XML into one dictionary per row. Callers address a row by its position
/// and a value by its key.
/// </summary>
public class XmlLoader {
	private List<Dictionary<string, string>> m_rows = new List<Dictionary<string, string>>();

	// 読み込み
	public void Load( string _path ){
		// Clearing first means a failed load leaves no rows, rather than the rows of the previous
		// file.
		m_rows.Clear();
		TextAsset asset = Resources.Load( _path ) as TextAsset;
		if( asset == null ){
			Log.Error( "XmlLoader: can't load " + _path );
			return;
		}
		XmlDocument doc = new XmlDocument();
		// Malformed XML makes LoadXml throw an XmlException, which leaves this method.
		doc.LoadXml( asset.text );
		foreach( XmlNode row in doc.DocumentElement.ChildNodes ){
			// Skips comments, whitespace and other non-element nodes between rows.
			if( row.NodeType != XmlNodeType.Element ) continue;
			Dictionary<string, string> values = new Dictionary<string, string>();
			foreach( XmlAttribute attr in row.Attributes ){
				values[ attr.Name ] = attr.Value;
			}
			foreach( XmlNode node in row.ChildNodes ){
				// Child elements are read after the attributes, so a child overrides an attribute
				// of the same name. Only the child's text is trimmed.
				if( node.NodeType == XmlNodeType.Element ) values[ node.Name ] = node.InnerText.Trim();
			}
			m_rows.Add( values );
		}
	}

	// 行数
	public int GetNbType(){
		// The number of element rows read by the last Load.
		return m_rows.Count;
	}

	// 値の取得 : 無い時は null
	public string GetString( int _index, string _key ){
		string value;
		// Returns null for an index out of range or a key the row lacks, so callers must handle
		// null.
		if( _index < 0 || _index >= m_rows.Count || !m_rows[ _index ].TryGetValue( _key, out value ) ){
			return null;
		}
		return value;
	}
}
