/*
 * A menu that adds nothing to IMenu but the name it reports for itself.
 */
using LorriDex.Common;

public class GarageMenu : IMenu
{
    public override string GetName()
    {
        return "GarageMenu";
    }
}
