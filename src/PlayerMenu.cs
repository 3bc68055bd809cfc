/*
 * A menu that only reports its name to IMenu.
 */
using LorriDex.Common;

public class PlayerMenu : IMenu
{
    public override string GetName()
    {
        return "PlayerMenu";
    }
}
