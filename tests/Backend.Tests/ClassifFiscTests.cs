using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class ClassifFiscTests
  {
    // A line in the layout that ClassifFisc.IncluiDados reads.
    static string Linha(string ClassFiscal, string Descricao)
    {
      return ClassFiscal.PadRight(8) + Descricao.PadRight(35);
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      ClassifFisc Classif = new ClassifFisc();
      Assert.True(Classif.IncluiDados(Teste.Linha("I", Linha("31000001", "Parafusos de aco")), Teste.Banco), Classif.Erro.Count > 0 ? Classif.Erro[0].ToString() : "");

      ClassifFisc Lida = new ClassifFisc { ClassFiscal = "31000001" };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("31000001", "Parafusos de aco"), (Lida.ClassFiscal, Lida.Descricao));

      Assert.True(Classif.IncluiDados(Teste.Linha("A", Linha("31000001", "Porcas")), Teste.Banco), Classif.Erro.Count > 0 ? Classif.Erro[0].ToString() : "");
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal("Porcas", Lida.Descricao);
      // Pesquisa takes the code as a number here. One row shows that the A line updated the row
      // instead of adding one.
      Assert.Single(Lida.Pesquisa(31000001, Teste.Banco).Tables[0].Rows);

      Assert.True(Classif.IncluiDados(Teste.Linha("D", Linha("31000001", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_classif_fisc WHERE ClassFiscal='31000001'").Rows);
    }
  }
}
