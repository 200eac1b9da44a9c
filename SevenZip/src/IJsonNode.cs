using System.Collections.Generic;

/// <summary>
/// A node read by MyJson. Scan reads the node from scan.json starting at scan.seed, which points
/// at its first character, and leaves scan.seed just past its last character.
/// </summary>
public interface IJsonNode
{
	jsontype type { get; }
	void Scan(ScanObj scan);
	IDictionary<string, IJsonNode> asDict();
	IList<IJsonNode> AsList();
	int AsInt();
	long AsLong();
	float AsFloat();
	double AsDouble();
	string AsString();
	bool IsNull();
}
