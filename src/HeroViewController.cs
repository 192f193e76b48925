/*
 * Subclass of GameViewController that adds no members.
 */
using UnityEngine;
using Shared;
using Mecha.ShaderForm;

public class HeroViewController : GameViewController
{
}
