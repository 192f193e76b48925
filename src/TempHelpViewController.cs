/*
 * Adds nothing to the behaviour inherited from GameViewController.
 */
using UnityEngine;

public class TempHelpViewController : GameViewController 
{

}
