/*
 * Generic holder for a rectangle's edges and size. The six properties are independent, so nothing
 * keeps Right or Bottom in step with Left plus Width.
 */
namespace draterex.utils.objects {
    public class Position<T> {
        public T Top { get; set; }
        public T Left { get; set; }
        public T Width { get; set; }
        public T Height { get; set; }
        public T Right { get; set; }
        public T Bottom { get; set; }
    }
}
