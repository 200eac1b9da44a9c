/*
 * Declares an HxSingleton-based class with no members of its own.
 */
using UnityEngine;

public class MonsterMaker : HxSingleton<MonsterMaker> {
	
}
