/*
 * Checks PedidoCompr's import of an order record keyed by NumPedido through insert, update and
 * delete. The update replaces all three non-key fields.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class PedidoComprTests
  {
    // A line in the layout that PedidoCompr.IncluiDados reads (NumPedido 700001).
    static string Linha(string Data, string Responsavel, int CodEmitente)
    {
      // The nine-digit order, ten-character date, 12-character responsible and nine-digit
      // CodEmitente give 40 characters. "Comprador 7" has 11, and its padding space is gone when
      // read back.
      return "000700001" + Data + Responsavel.PadRight(12) + CodEmitente.ToString("D9");
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      PedidoCompr Pedido = new PedidoCompr();
      Assert.True(Pedido.IncluiDados(Teste.Linha("I", Linha("05/03/2026", "Comprador 7", 70001)), Teste.Banco), Pedido.Erro.Count > 0 ? Pedido.Erro[0].ToString() : "");

      PedidoCompr Lido = new PedidoCompr { NumPedido = 700001 };
      Assert.True(Lido.Localizar(Teste.Banco), Lido.Erro.Count > 0 ? Lido.Erro[0].ToString() : "");
      Assert.Equal((new DateTime(2026, 3, 5), "Comprador 7", 70001), (Lido.DataPedido, Lido.Responsavel, Lido.CodEmitente));

      Assert.True(Pedido.IncluiDados(Teste.Linha("A", Linha("31/12/2026", "Gerente 7", 70002)), Teste.Banco), Pedido.Erro.Count > 0 ? Pedido.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((new DateTime(2026, 12, 31), "Gerente 7", 70002), (Lido.DataPedido, Lido.Responsavel, Lido.CodEmitente));

      // The delete sends only the nine-digit order number.
      Assert.True(Pedido.IncluiDados(Teste.Linha("D", "000700001"), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_pedido_compr WHERE NumPedido=700001").Rows);
    }
  }
}
