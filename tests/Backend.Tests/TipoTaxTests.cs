/*
 * Puts TipoTax through insert, update and delete import lines, reading the row back by numeric tax
 * code after each step. A Pesquisa confirms that a single row remains after the update.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class TipoTaxTests
  {
    // A line in the layout that TipoTax.IncluiDados reads: code 0-3, description 4-33.
    static string Linha(int Codigo, string Descricao)
    {
      // The code is written as four zero-padded digits, so 8801 stays "8801" and is read back as
      // the integer 8801.
      return Codigo.ToString("D4") + Descricao.PadRight(30);
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      TipoTax Tax = new TipoTax();
      Assert.True(Tax.IncluiDados(Teste.Linha("I", Linha(8801, "ICMS")), Teste.Banco), Tax.Erro.Count > 0 ? Tax.Erro[0].ToString() : "");

      TipoTax Lido = new TipoTax { CodTax = 8801 };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((8801, "ICMS"), (Lido.CodTax, Lido.Descricao));

      Assert.True(Tax.IncluiDados(Teste.Linha("A", Linha(8801, "ICMS substituicao")), Teste.Banco), Tax.Erro.Count > 0 ? Tax.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal("ICMS substituicao", Lido.Descricao);
      // Pesquisa takes the code as text even though CodTax is an integer.
      Assert.Single(Lido.Pesquisa("8801", Teste.Banco).Tables[0].Rows);

      Assert.True(Tax.IncluiDados(Teste.Linha("D", Linha(8801, "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_Tipo_Tax WHERE CodTax=8801").Rows);
    }
  }
}
