/*
 * Abstract base class for spells: an SFUnit that also carries a num count.
 */
using UnityEngine;
using Toolkit;

public abstract class FSpell : SFUnit
{

    public int num;

    public FSpell()
    {
    }
}
