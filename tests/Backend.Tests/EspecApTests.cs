/*
 * Imports one EspecAp species code, renames it with an A line and deletes it. It reads the row
 * back through Localizar, Pesquisa and Teste.Consulta.
 */
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class EspecApTests
  {
    // A line in the layout that EspecAp.IncluiDados reads.
    static string Linha(string CodEsp, string Descricao)
    {
      // A two-character code comes first, then the description padded to 20, so "Compra" is
      // followed by 14 spaces.
      return CodEsp.PadRight(2) + Descricao.PadRight(20);
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      EspecAp Especie = new EspecAp();
      Assert.True(Especie.IncluiDados(Teste.Linha("I", Linha("3E", "Compra")), Teste.Banco), Especie.Erro.Count > 0 ? Especie.Erro[0].ToString() : "");

      EspecAp Lida = new EspecAp { CodEsp = "3E" };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("3E", "Compra"), (Lida.CodEsp, Lida.Descricao));

      Assert.True(Especie.IncluiDados(Teste.Linha("A", Linha("3E", "Devolucao")), Teste.Banco), Especie.Erro.Count > 0 ? Especie.Erro[0].ToString() : "");
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal("Devolucao", Lida.Descricao);
      // A single row for "3E" shows that the A line updated the row instead of adding one.
      Assert.Single(Lida.Pesquisa("3E", Teste.Banco).Tables[0].Rows);

      Assert.True(Especie.IncluiDados(Teste.Linha("D", Linha("3E", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_Espec_Ap WHERE CodEsp='3E'").Rows);
    }
  }
}
