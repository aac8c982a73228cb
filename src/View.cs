/*
 * Declares an empty class View with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;
public class View
{
}
