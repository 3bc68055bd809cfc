/*
 * Wraps a float-returning delegate that a reader polls, as LoadingMenu does for progress.
 */
namespace LorriDex.Common
{
    public class DataProvider
    {
        public delegate float Provider();

        public Provider GetData;
    }
}
