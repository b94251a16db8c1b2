/*
 * Runs one error row through LdIntegrarB2bErro.IncluiDados: an insert, a change of its message
 * under the same four-part key, a search and a delete.
 */
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdIntegrarB2bErroTests
  {
    // A line in the layout that LdIntegrarB2bErro.IncluiDados reads.
    static string Linha(int Sequen, int Erro, string Serie, string Nro, string Mensagem)
    {
      // Fields are sequence 4 digits, error code 5 digits, series 5, document 16 and message 70,
      // 100 characters in all. The first four fields form the key that Lido sets below.
      return Sequen.ToString("D4") + Erro.ToString("D5") + Serie.PadRight(5) + Nro.PadRight(16) + Mensagem.PadRight(70);
    }

    [Fact]
    public void ImportaAlteraPesquisaEExclui()
    {
      LdIntegrarB2bErro B2b = new LdIntegrarB2bErro();
      Assert.True(B2b.IncluiDados(Teste.Linha("I", Linha(5901, 59002, "S59", "5900001", "Cliente sem limite")), Teste.Banco), B2b.Erro.Count > 0 ? B2b.Erro[0].ToString() : "");

      LdIntegrarB2bErro Lido = new LdIntegrarB2bErro { ISequen = 5901, CdErro = 59002, SerieDocto = "S59", NroDocto = "5900001" };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal("Cliente sem limite", Lido.Mensagem);

      Assert.True(B2b.IncluiDados(Teste.Linha("A", Linha(5901, 59002, "S59", "5900001", "Item sem estoque")), Teste.Banco), B2b.Erro.Count > 0 ? B2b.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal("Item sem estoque", Lido.Mensagem);

      // Pesquisa is given an empty first argument here, followed by series, document, sequence and
      // error code.
      Assert.Single(new LdIntegrarB2bErro().Pesquisa("", "S59", "5900001", 5901, 59002, Teste.Banco).Tables[0].Rows);

      Assert.True(B2b.IncluiDados(Teste.Linha("D", Linha(5901, 59002, "S59", "5900001", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_integrar_b2b_erro WHERE nroDocto='5900001'").Rows);
    }
  }
}
