/*
 * Declares an empty class with no members or behavior.
 */
namespace draterex.mso.services
{
    public class IDocSaveAsTemplate
    {
    }
}
