using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdItemMateriaPrimaTests
  {
    // A line in the layout that LdItemMateriaPrima.IncluiDados reads.
    static string Linha(string Orig, string Mat)
    {
      return Orig.PadRight(16) + Mat.PadRight(16);
    }

    [Fact]
    public void ImportaReimportaPesquisaEExclui()
    {
      LdItemMateriaPrima Item = new LdItemMateriaPrima();
      Assert.True(Item.IncluiDados(Teste.Linha("I", Linha("IT5-ORIG", "IT5-MAT")), Teste.Banco), Item.Erro.Count > 0 ? Item.Erro[0].ToString() : "");

      LdItemMateriaPrima Lido = new LdItemMateriaPrima { ItCodigoOrig = "IT5-ORIG", ItCodigoMat = "IT5-MAT" };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("IT5-ORIG", "IT5-MAT"), (Lido.ItCodigoOrig, Lido.ItCodigoMat));

      // Both columns are key: the same line again finds the row and keeps it as it is.
      Assert.True(Item.IncluiDados(Teste.Linha("A", Linha("IT5-ORIG", "IT5-MAT")), Teste.Banco), Item.Erro.Count > 0 ? Item.Erro[0].ToString() : "");
      Assert.Single(new LdItemMateriaPrima().Pesquisa("IT5-ORIG", "IT5-MAT", Teste.Banco).Tables[0].Rows);

      Assert.True(Item.IncluiDados(Teste.Linha("D", Linha("IT5-ORIG", "IT5-MAT")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_item_materia_prima WHERE ItCodigoOrig='IT5-ORIG'").Rows);
    }
  }
}
