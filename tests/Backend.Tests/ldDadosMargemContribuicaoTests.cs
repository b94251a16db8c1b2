/*
 * Drives ldDadosMargemContribuicao through insert, update and delete lines built from a
 * 113-character key, five codes, seventeen scaled decimals and two dates. After each step, the row
 * is read back by the nine key fields with Localizar. The update changes codEmitente, which sits
 * inside the line's key region but is not among those nine fields. A Pesquisa then confirms that
 * the update still left a single row.
 */
using System;
using System.Globalization;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class ldDadosMargemContribuicaoTests
  {
    // A line in the layout that ldDadosMargemContribuicao.IncluiDados reads: the key (with
    // codEmitente at 53) up to 113, five codes, seventeen 16-wide decimals (the n-th holds
    // n * Fator), then dtCancela and dtEmisNota.
    static string Linha(int Emitente, decimal Fator, string DataEmis)
    {
      // Key widths 3, 8, 16, 10 and 16 put codEmitente at offset 53; after it come serieDocto,
      // nroDocto, natOperacao and sequencia, ending at 113, and then the five codes 81 to 85.
      string Dados = "8M1" + "8S".PadRight(8) + "8000001".PadRight(16) + "0000000001" + "8IT-01".PadRight(16)
        + Emitente.ToString("D10") + "8SD".PadRight(8) + "8ND-1".PadRight(16) + "5.102".PadRight(16) + "0000000001"
        + "0000000081" + "0000000082" + "0000000083" + "0000000084" + "0000000085";
      // With Fator 2, n = 17 gives "34.0000", padded to "000000000034.0000", which is the
      // descFinAdd value checked after the update.
      for (int n = 1; n <= 17; n++)
        Dados += (n * Fator).ToString("0.0000", CultureInfo.InvariantCulture).PadLeft(16, '0');
      return Dados + "31/12/2026" + DataEmis;
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      ldDadosMargemContribuicao Margem = new ldDadosMargemContribuicao();
      Assert.True(Margem.IncluiDados(Teste.Linha("I", Linha(8001, 1m, "05/03/2026")), Teste.Banco), Margem.Erro.Count > 0 ? Margem.Erro[0].ToString() : "");

      ldDadosMargemContribuicao Lida = new ldDadosMargemContribuicao { codEstabel = "8M1", serie = "8S", nrNotaFis = "8000001",
        nrSeqFat = 1, itCodigo = "8IT-01", serieDocto = "8SD", nroDocto = "8ND-1", natOperacao = "5.102", sequencia = 1 };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal((8001, 81, 82, 83, 84, 85), (Lida.codEmitente, Lida.codCanal, Lida.codRegiao, Lida.codArea, Lida.codSubCanal, Lida.codSetor));
      // Each asserted value equals its field's position times Fator 1, so vlMercLiq is the 2nd
      // decimal, descFin the 4th and descFinAdd the 17th.
      Assert.Equal((1m, 2m, 4m, 5m, 6m, 7m, 8m, 9m), (Lida.qtFaturada, Lida.vlMercLiq, Lida.descFin, Lida.cpv, Lida.frete, Lida.comissao, Lida.logistica, Lida.percCres));
      Assert.Equal((10m, 11m, 12m, 13m, 14m, 15m, 16m, 17m), (Lida.icms, Lida.pis, Lida.cofins, Lida.armazenagem, Lida.dfMatriz, Lida.dfRegional, Lida.royalt, Lida.descFinAdd));
      Assert.Equal((new DateTime(2026, 12, 31), new DateTime(2026, 3, 5)), (Lida.dtCancela, Lida.dtEmisNota));

      // The update changes codEmitente, which lies among the key fields of the line.
      Assert.True(Margem.IncluiDados(Teste.Linha("A", Linha(8002, 2m, "06/03/2026")), Teste.Banco), Margem.Erro.Count > 0 ? Margem.Erro[0].ToString() : "");
      Assert.True(Lida.Localizar(Teste.Banco));
      // Localizar still finds the row by the nine fields without codEmitente, and it now returns
      // 8002, the doubled decimals and the new issue date.
      Assert.Equal((8002, 4m, 34m, new DateTime(2026, 3, 6)), (Lida.codEmitente, Lida.vlMercLiq, Lida.descFinAdd, Lida.dtEmisNota));
      // Exactly one row for the nine key values shows that changing codEmitente updated the
      // existing row rather than adding another.
      Assert.Single(Lida.Pesquisa("8M1", "8S", "8000001", 1, "8IT-01", "8SD", "8ND-1", "5.102", 1, Teste.Banco).Tables[0].Rows);

      // The delete line zeros codEmitente and every decimal, and the check queries by
      // establishment alone.
      Assert.True(Margem.IncluiDados(Teste.Linha("D", Linha(0, 0m, "01/01/2026")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_dados_margem_contribuicao WHERE codEstabel='8M1'").Rows);
    }
  }
}
