/*
 * Checks OrdManut's import of an order record with two eight-character codes through insert,
 * update and delete, reloading by NrOrdProdu.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class OrdManutTests
  {
    // A line in the layout that OrdManut.IncluiDados reads (NrOrdProdu 700001).
    static string Linha(string CtDesp, string ScDesp)
    {
      // A nine-digit order number is followed by two codes padded to 8, for 25 characters. The
      // codes come back without the trailing spaces.
      return "000700001" + CtDesp.PadRight(8) + ScDesp.PadRight(8);
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      OrdManut Ordem = new OrdManut();
      Assert.True(Ordem.IncluiDados(Teste.Linha("I", Linha("7CT01", "7SC01")), Teste.Banco), Ordem.Erro.Count > 0 ? Ordem.Erro[0].ToString() : "");

      OrdManut Lida = new OrdManut { NrOrdProdu = 700001 };
      Assert.True(Lida.Localizar(Teste.Banco), Lida.Erro.Count > 0 ? Lida.Erro[0].ToString() : "");
      Assert.Equal(("7CT01", "7SC01"), (Lida.CtDesp, Lida.ScDesp));

      Assert.True(Ordem.IncluiDados(Teste.Linha("A", Linha("7CT02", "7SC02")), Teste.Banco), Ordem.Erro.Count > 0 ? Ordem.Erro[0].ToString() : "");
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("7CT02", "7SC02"), (Lida.CtDesp, Lida.ScDesp));

      // The delete line blanks both codes but keeps the full width.
      Assert.True(Ordem.IncluiDados(Teste.Linha("D", Linha("", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ord_manut WHERE NrOrdProdu=700001").Rows);
    }
  }
}
