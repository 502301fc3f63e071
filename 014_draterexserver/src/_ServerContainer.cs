/*
 * Declares an empty public class with only a parameterless constructor.
 */
namespace draterex.server;

public class _ServerContainer
{
    
    public _ServerContainer()
    { 
    }   
}
