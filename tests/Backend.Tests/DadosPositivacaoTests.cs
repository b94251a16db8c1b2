/*
 * Imports one DadosPositivacao quantity for a seven-part key, updates it and deletes it. The
 * helper Lida returns the table from Pesquisa, and the test checks each column of its single row
 * by name, cast to the types the database returns.
 */
using System;
using System.Data;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class DadosPositivacaoTests
  {
    // A line in the layout that DadosPositivacao.IncluiDados reads.
    static string Linha(string Quantidade)
    {
      // Five four-character codes come first, then the item padded to 16 and a ten-character date.
      // The quantity follows, zero-padded to 13, so "15" becomes "0000000000015".
      return "3CN1" + "3RG1" + "3AR1" + "3SB1" + "3ST1" + "3ITEM-POS".PadRight(16) + "01/03/2026"
        + Quantidade.PadLeft(13, '0');
    }

    // Localizar only tells whether the key is kept: the row is read back through Pesquisa.
    static DataTable Lida(DadosPositivacao Dados)
    {
      Assert.True(Dados.Localizar(Teste.Banco));
      return Dados.Pesquisa("", "", Teste.Banco).Tables[0];
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      DadosPositivacao Dados = new DadosPositivacao();
      Assert.True(Dados.IncluiDados(Teste.Linha("I", Linha("15")), Teste.Banco), Dados.Erro.Count > 0 ? Dados.Erro[0].ToString() : "");

      DadosPositivacao Chave = new DadosPositivacao { CodCanal = "3CN1", CodRegiao = "3RG1", CodArea = "3AR1", CodSubCanal = "3SB1",
        CodSetor = "3ST1", ItCodigo = "3ITEM-POS", Periodo = new DateTime(2026, 3, 1) };
      // Assert.Single both returns the row and fails when Pesquisa finds none or more than one.
      DataRow Linha1 = (DataRow)Assert.Single(Lida(Chave).Rows);
      Assert.Equal(("3CN1", "3RG1", "3AR1", "3SB1", "3ST1", "3ITEM-POS", new DateTime(2026, 3, 1), 15m),
        ((string)Linha1["CodCanal"], (string)Linha1["CodRegiao"], (string)Linha1["CodArea"], (string)Linha1["CodSubCanal"],
         (string)Linha1["CodSetor"], (string)Linha1["ItCodigo"], (DateTime)Linha1["Periodo"], (decimal)Linha1["QtdePositivados"]));

      Assert.True(Dados.IncluiDados(Teste.Linha("A", Linha("27.5")), Teste.Banco), Dados.Erro.Count > 0 ? Dados.Erro[0].ToString() : "");
      // "27.5", padded to "00000000027.5", must replace 15 and still be the only row for the key.
      Assert.Equal(27.5m, (decimal)((DataRow)Assert.Single(Lida(Chave).Rows))["QtdePositivados"]);

      Assert.True(Dados.IncluiDados(Teste.Linha("D", Linha("0")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM sop_dados_positivacao WHERE CodCanal='3CN1'").Rows);
    }
  }
}
