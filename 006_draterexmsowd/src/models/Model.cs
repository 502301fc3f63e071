/*
 * Declares an internal Model class with only an empty constructor.
 */
namespace draterex.mso.wd.models
{
    class Model
    {
        public Model()
        { }

    }
}
