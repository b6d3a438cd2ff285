/*
 * Declares a contract for types that expose a single parameterless Run method returning nothing.
 */
namespace App
{
    public interface ICommand
    {
        void Run();
    }
}
