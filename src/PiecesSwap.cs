/*
 * Power card with no overrides, so selecting it runs only BaseCard's selection steps.
 */
using UnityEngine;

public class PiecesSwap : BaseCard 
{
}
