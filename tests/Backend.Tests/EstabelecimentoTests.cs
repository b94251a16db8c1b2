/*
 * Holds two tests of Estabelecimento, each with its own code so they never share a row. The first
 * imports, updates, searches and deletes one establishment. The second checks that
 * ListaEstabelecimento joins code and name into one descricao column.
 */
using System.Data;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class EstabelecimentoTests
  {
    // A line in the layout that Estabelecimento.IncluiDados reads.
    static string Linha(string Cod, string Nome, string Cidade, string Estado, string Cgc)
    {
      // The code is padded to 3, the name to 40, the city to 25, the state to 2 and the CGC text
      // to 19. That CGC width is one more than the 18 characters of "12.345.678/0001-90".
      return Cod.PadRight(3) + Nome.PadRight(40) + Cidade.PadRight(25) + Estado.PadRight(2) + Cgc.PadRight(19);
    }

    [Fact]
    public void ImportaAlteraPesquisaEExclui()
    {
      Estabelecimento Estab = new Estabelecimento();
      Assert.True(Estab.IncluiDados(Teste.Linha("I", Linha("401", "Centro", "Curitiba", "PR", "12.345.678/0001-90")), Teste.Banco), Estab.Erro.Count > 0 ? Estab.Erro[0].ToString() : "");

      Estabelecimento Lido = new Estabelecimento { CodEstabel = "401" };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("Centro", "Curitiba", "PR", "12.345.678/0001-90"), (Lido.Nome, Lido.Cidade, Lido.Estado, Lido.CGC));

      Assert.True(Estab.IncluiDados(Teste.Linha("A", Linha("401", "Filial Norte", "Londrina", "SC", "98.765.432/0001-10")), Teste.Banco));
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("Filial Norte", "Londrina", "SC", "98.765.432/0001-10"), (Lido.Nome, Lido.Cidade, Lido.Estado, Lido.CGC));

      // A new object is used, so the result comes only from what the database holds after the A
      // line.
      DataTable Achados = new Estabelecimento().Pesquisa("401", Teste.Banco).Tables[0];
      Assert.Equal("Filial Norte", Assert.Single(Achados.Select())["Nome"]);

      Assert.True(Estab.IncluiDados(Teste.Linha("D", Linha("401", "", "", "", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_Estabelecimento WHERE CodEstabel='401'").Rows);
    }

    [Fact]
    public void ListaJuntaCodigoENome()
    {
      Estabelecimento Estab = new Estabelecimento();
      Assert.True(Estab.IncluiDados(Teste.Linha("I", Linha("402", "Centro", "Curitiba", "PR", "")), Teste.Banco));

      DataTable Lista = new Estabelecimento().ListaEstabelecimento(Teste.Banco).Tables[0];
      // The filter picks this establishment out of any others in the list. "402" and "Centro" must
      // come back joined as "402 - Centro".
      Assert.Equal("402 - Centro", Assert.Single(Lista.Select("codEstabel='402'"))["descricao"]);

      // Deletes the row again so the list test leaves nothing behind for this code.
      Assert.True(Estab.IncluiDados(Teste.Linha("D", Linha("402", "", "", "", "")), Teste.Banco));
    }
  }
}
