namespace draterex.infra.contracts
{
   public interface IAssemblyInfo
   {
      string GetAssemblyVersion();
   }
}
