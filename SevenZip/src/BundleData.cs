/*
 * Serializable load request naming a bundle type and a model name.
 */
using System;

[Serializable]
public class BundleData
{
	public BundleType type;

	public string modName;
}
