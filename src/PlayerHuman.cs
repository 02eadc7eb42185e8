/*
 * Human player: a BasePlayer with no members of its own.
 */
using UnityEngine;

public class PlayerHuman : BasePlayer
{
}
