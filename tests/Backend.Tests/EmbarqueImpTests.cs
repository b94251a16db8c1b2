using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class EmbarqueImpTests
  {
    // A line in the layout that EmbarqueImp.IncluiDados reads: the key is all there is.
    static string Linha(string CodEstabel, string Embarque)
    {
      return CodEstabel.PadRight(3) + Embarque.PadRight(12);
    }

    [Fact]
    public void ImportaRepeteEExclui()
    {
      EmbarqueImp Embarque = new EmbarqueImp();
      Assert.True(Embarque.IncluiDados(Teste.Linha("I", Linha("3EI", "3EMB-001")), Teste.Banco), Embarque.Erro.Count > 0 ? Embarque.Erro[0].ToString() : "");

      EmbarqueImp Lido = new EmbarqueImp { CodEstabel = "3EI", Embarque = "3EMB-001" };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("3EI", "3EMB-001"), (Lido.CodEstabel, Lido.Embarque));

      // The same line again finds the row and leaves it as it is.
      Assert.True(Embarque.IncluiDados(Teste.Linha("A", Linha("3EI", "3EMB-001")), Teste.Banco), Embarque.Erro.Count > 0 ? Embarque.Erro[0].ToString() : "");
      Assert.Single(Teste.Consulta("SELECT * FROM ldp_embarque_imp WHERE CodEstabel='3EI'").Rows);

      Assert.True(Embarque.IncluiDados(Teste.Linha("D", Linha("3EI", "3EMB-001")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_embarque_imp WHERE CodEstabel='3EI'").Rows);
    }
  }
}
