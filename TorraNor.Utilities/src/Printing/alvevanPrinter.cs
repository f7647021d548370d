/*
 * Declares an internal printer class that holds only an empty parameterless constructor.
 */
namespace TorraNor.Utilities.Printing

{
    class alvevanPrinter
    {
        public alvevanPrinter()
        {
        }
    }
}
