/*
 * Adds nothing to `ProductViewController`; all behaviour comes from the base class.
 */
using UnityEngine;

public class TroopsTrainingViewController : ProductViewController
{
}
