/*
 * Tx subclass, a MonoBehaviour adding no members of its own.
 */
using UnityEngine;
public class TxTimeBomb : Tx {
}
