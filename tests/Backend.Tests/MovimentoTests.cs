/*
 * Checks Movimento's import of a movement line keyed by EpCodigo and SeqUni through insert, update
 * and delete. Only the account code, date, reference and value vary between steps, and the reload
 * after the update compares just those four.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class MovimentoTests
  {
    // A line in the layout that Movimento.IncluiDados reads (EpCodigo 7001, SeqUni 7002).
    static string Linha(string CtCodigo, string Data, string Referencia, string Valor)
    {
      // The widths are 9, 9, 8, 8, a ten-character date, 9, 10, 5, 1, 12 and 3, for 84 characters.
      // "1234.56" is padded to "000001234.56".
      return "000007001" + "000007002" + CtCodigo.PadRight(8) + "7SC01".PadRight(8) + Data + "000000011"
        + Referencia.PadRight(10) + "7S".PadRight(5) + "2" + Valor.PadLeft(12, '0') + "7E1";
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      Movimento Mov = new Movimento();
      Assert.True(Mov.IncluiDados(Teste.Linha("I", Linha("7CT01", "05/03/2026", "7REF-A", "1234.56")), Teste.Banco), Mov.Erro.Count > 0 ? Mov.Erro[0].ToString() : "");

      Movimento Lido = new Movimento { EpCodigo = 7001, SeqUni = 7002 };
      Assert.True(Lido.Localizar(Teste.Banco), Lido.Erro.Count > 0 ? Lido.Erro[0].ToString() : "");
      Assert.Equal(("7CT01", "7SC01", new DateTime(2026, 3, 5), 11, "7REF-A", "7S", 2, 1234.56m, "7E1"), (Lido.CtCodigo, Lido.ScCodigo, Lido.Data, Lido.TipoLacto, Lido.Referencia, Lido.Serie, Lido.Transacao, Lido.Valor, Lido.CodEstabel));

      Assert.True(Mov.IncluiDados(Teste.Linha("A", Linha("7CT02", "31/12/2026", "7REF-B", "99.5")), Teste.Banco), Mov.Erro.Count > 0 ? Mov.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("7CT02", new DateTime(2026, 12, 31), "7REF-B", 99.5m), (Lido.CtCodigo, Lido.Data, Lido.Referencia, Lido.Valor));

      // The delete still sends a full-width line, with an empty account and reference and a zero
      // value.
      Assert.True(Mov.IncluiDados(Teste.Linha("D", Linha("", "01/01/2026", "", "0")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_Movimento WHERE EpCodigo=7001 AND SeqUni=7002").Rows);
    }
  }
}
