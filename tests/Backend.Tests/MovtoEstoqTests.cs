/*
 * Checks MovtoEstoq's import of a stock movement record keyed by NrTrans through insert, update
 * and delete. The first reload compares nineteen fields, split over two asserts. The update then
 * changes the item, date, quantity and nature of operation, and only those are compared again.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class MovtoEstoqTests
  {
    // A line in the layout that MovtoEstoq.IncluiDados reads (NrTrans 700001).
    static string Linha(string ItCodigo, string Data, string Quantidade, string NatOperacao)
    {
      // The widths in order are 9, 3, 16, a ten-character date, 9, 8, 8, 16, 9, 13, 9, 13, 13, 13,
      // 13, 9, 3, 10, 3 and 6, for 193 characters. Value and quantity fields are 13 wide with a
      // point, so "12.5" becomes nine zeros followed by 12.5.
      return "000700001" + "7E1" + ItCodigo.PadRight(16) + Data + "000000021" + "7SC01".PadRight(8) + "7CT01".PadRight(8)
        + "7DOC-01".PadRight(16) + "000070001" + "0000001500.75" + "000000002" + Quantidade.PadLeft(13, '0')
        + "0000000010.10" + "0000000020.20" + "0000000030.30" + "000007001" + "7DP" + "7LOC-01".PadRight(10) + "NFE"
        + NatOperacao.PadRight(6);
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      MovtoEstoq Movto = new MovtoEstoq();
      Assert.True(Movto.IncluiDados(Teste.Linha("I", Linha("7IT-MOVTO-A", "05/03/2026", "12.5", "7102A")), Teste.Banco), Movto.Erro.Count > 0 ? Movto.Erro[0].ToString() : "");

      MovtoEstoq Lido = new MovtoEstoq { NrTrans = 700001 };
      Assert.True(Lido.Localizar(Teste.Banco), Lido.Erro.Count > 0 ? Lido.Erro[0].ToString() : "");
      Assert.Equal(("7E1", "7IT-MOVTO-A", new DateTime(2026, 3, 5), 21, "7SC01", "7CT01", "7DOC-01", 70001, 1500.75m, 2), (Lido.CodEstabel, Lido.ItCodigo, Lido.DtTrans, Lido.EspDocto, Lido.ScCodigo, Lido.CtCodigo, Lido.NroDocto, Lido.CodEmitente, Lido.ValorNota, Lido.TipoTrans));
      // The padded "0000000010.10", "0000000020.20" and "0000000030.30" must compare equal to
      // 10.1, 20.2 and 30.3.
      Assert.Equal((12.5m, 10.1m, 20.2m, 30.3m, 7001, "7DP", "7LOC-01", "NFE", "7102A"), (Lido.Quantidade, Lido.ValorMatM, Lido.ValorMobM, Lido.ValorGgfM, Lido.NrOrdProdu, Lido.CodDepos, Lido.CodLocaliz, Lido.CodEspec, Lido.NatOperacao));

      Assert.True(Movto.IncluiDados(Teste.Linha("A", Linha("7IT-MOVTO-B", "31/12/2026", "3", "7949B")), Teste.Banco), Movto.Erro.Count > 0 ? Movto.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("7IT-MOVTO-B", new DateTime(2026, 12, 31), 3m, "7949B"), (Lido.ItCodigo, Lido.DtTrans, Lido.Quantidade, Lido.NatOperacao));

      Assert.True(Movto.IncluiDados(Teste.Linha("D", Linha("", "01/01/2026", "0", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_movto_estoq WHERE NrTrans=700001").Rows);
    }
  }
}
