/*
 * Checks MovAp's import of a movement record through insert, update and delete, reloading by
 * NumIdMovAp after each step. The update changes the document, supplier code, date, value and S/N
 * flag while the key stays the same.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class MovApTests
  {
    // A line in the layout that MovAp.IncluiDados reads (95 characters).
    static string Linha(string NrDocto, int CodFornec, string Data, string Valor, string Contabilizou)
    {
      // The widths in order are 9, 3, 9, 2, 5, 16, 2, 9, a ten-character day/month/year date, 1,
      // 12, 8, 8 and the one-letter flag, which add up to 95.
      return "000060001" + "601" + "000000006" + "DP" + "6S".PadRight(5) + NrDocto.PadRight(16) + "01"
        + CodFornec.ToString("D9") + Data + "2" + Valor.PadLeft(12, '0') + "21100001" + "00000601" + Contabilizou;
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      MovAp Mov = new MovAp();
      Assert.True(Mov.IncluiDados(Teste.Linha("I", Linha("6DOC-1", 6001, "05/03/2026", "1234.56", "N")), Teste.Banco), Mov.Erro.Count > 0 ? Mov.Erro[0].ToString() : "");

      MovAp Lido = new MovAp { NumIdMovAp = 60001 };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((60001, "601", 6, "DP", "6S", "6DOC-1", "01"), (Lido.NumIdMovAp, Lido.CodEstabel, Lido.EpCodigo, Lido.CodEsp, Lido.Serie, Lido.NrDocto, Lido.Parcela));
      Assert.Equal((6001, new DateTime(2026, 3, 5), 2, 1234.56m, "21100001", "00000601", "N"), (Lido.CodFornec, Lido.DtTransacao, Lido.Transacao, Lido.ValorMov, Lido.CtConta, Lido.ScConta, Lido.Contabilizou));

      Assert.True(Mov.IncluiDados(Teste.Linha("A", Linha("6DOC-2", 6002, "31/12/2026", "99.9", "S")), Teste.Banco), Mov.Erro.Count > 0 ? Mov.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("6DOC-2", 6002, new DateTime(2026, 12, 31), 99.9m, "S"), (Lido.NrDocto, Lido.CodFornec, Lido.DtTransacao, Lido.ValorMov, Lido.Contabilizou));

      // The delete line keeps a parseable date and a zero value. With an empty flag it is 94
      // characters long.
      Assert.True(Mov.IncluiDados(Teste.Linha("D", Linha("", 0, "01/01/2026", "0", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_mov_ap WHERE NumIdMovAp=60001").Rows);
    }
  }
}
