/*
 * Holds an x and y integer pair, both starting at -1.
 */
namespace UI
{
    public class XY
    {
        public int x = -1;
        public int y = -1;

        public XY()
        {
        }
    }
}
