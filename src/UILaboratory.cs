/*
 * Laboratory panel whose constructor only records the instance in self.
 */
using UnityEngine;

public class UILaboratory : UIBuiding
{
    public static UILaboratory self;
    public UILaboratory(){
        self = this;
    }
}
