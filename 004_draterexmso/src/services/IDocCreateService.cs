namespace draterex.mso.services
{/// <summary>
/// Создает новый документ.
/// </summary>
public interface IDocCreateService
{
        /// <summary>
        /// packageId picks the template package the new document is created from.
        /// </summary>
        void CreateNewDoc(string packageId);
	}
}
