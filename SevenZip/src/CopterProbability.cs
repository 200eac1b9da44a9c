/*
 * Entry of the tower enhance probability table, pairing a value with its probability and points.
 */
using UnityEngine;

public class CopterProbability {
    public int val;
    public int probability;
    public int point;
}
