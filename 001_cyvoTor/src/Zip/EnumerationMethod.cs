/*
 * Declares a delegate type for parameterless methods returning a java.util.Enumeration.
 */
namespace welvaRen.Zip
{
    public delegate java.util.Enumeration EnumerationMethod();
}
