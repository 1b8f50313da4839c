/*
 * Declares an empty class with no fields, methods or explicit base class.
 */
using UnityEngine;

public class AbstractPowerCard  {
}
