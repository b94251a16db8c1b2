/*
 * Sends the same six-code line through LdDadosGerenteSetor.IncluiDados as an insert, a change and
 * a delete. After each step it checks that ldp_ld_dados_gerente_setor holds one matching row, or
 * none.
 */
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdDadosGerenteSetorTests
  {
    // A line in the layout that LdDadosGerenteSetor.IncluiDados reads: six codes of 10 digits.
    static string Linha(params int[] Codigos)
    {
      // Codes are joined in call order, each as 10 digits, so six codes make a 60-character line.
      // The order is channel, region, area, subchannel, sector and manager, matching the key that
      // Lido sets below.
      string Dados = "";
      foreach (int Codigo in Codigos) Dados += Codigo.ToString("D10");
      return Dados;
    }

    [Fact]
    public void ImportaReimportaPesquisaEExclui()
    {
      string Dados = Linha(520001, 520002, 520003, 520004, 520005, 520006);
      LdDadosGerenteSetor Setor = new LdDadosGerenteSetor();
      Assert.True(Setor.IncluiDados(Teste.Linha("I", Dados), Teste.Banco), Setor.Erro.Count > 0 ? Setor.Erro[0].ToString() : "");

      LdDadosGerenteSetor Lido = new LdDadosGerenteSetor { CodCanal = 520001, CodRegiao = 520002, CodArea = 520003, CodSubCanal = 520004, CodSetor = 520005, CodGerente = 520006 };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((520001, 520002, 520003, 520004, 520005, 520006), (Lido.CodCanal, Lido.CodRegiao, Lido.CodArea, Lido.CodSubCanal, Lido.CodSetor, Lido.CodGerente));

      // Every column is key: the same line again finds the row and keeps it as it is.
      Assert.True(Setor.IncluiDados(Teste.Linha("A", Dados), Teste.Banco), Setor.Erro.Count > 0 ? Setor.Erro[0].ToString() : "");
      // Single also proves that the A line did not add a second row.
      Assert.Single(new LdDadosGerenteSetor().Pesquisa(520001, 520002, 520003, 520004, 520005, 520006, Teste.Banco).Tables[0].Rows);

      Assert.True(Setor.IncluiDados(Teste.Linha("D", Dados), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_dados_gerente_setor WHERE CodCanal=520001").Rows);
    }
  }
}
