/*
 * A menu whose only code is the name it reports.
 */
using LorriDex.Common;

public class StoreMenu : IMenu
{
    public override string GetName()
    {
        return "StoreMenu";
    }
}
