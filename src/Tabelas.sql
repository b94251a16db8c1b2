-- The local tables that the classes of namespace Tabelas keep, one per class, named exactly as the
-- classes write them. Text columns are as wide as their field in the interface file; decimals are
-- DECIMAL(19,4); flags sent as "True"/"False" are VARCHAR(5). Loaded by banco.sh.

-- Tabelas.cs: OrdemCompra
CREATE TABLE IF NOT EXISTS ldp_ordem_compra (
  NumeroOrdem INT NOT NULL PRIMARY KEY,
  NumPedido INT NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  PrecoFornec DECIMAL(19,4) NOT NULL,
  QtSolic DECIMAL(19,4) NOT NULL,
  Situacao INT NOT NULL,
  QtAcumRec DECIMAL(19,4) NOT NULL,
  Empresa INT NOT NULL,
  CodEstabCtr VARCHAR(3) NOT NULL,
  DepAlmoxar VARCHAR(3) NOT NULL,
  CodCondPag INT NOT NULL,
  ContaContabil VARCHAR(17) NOT NULL,
  DataEmissao DATE NOT NULL,
  DescItem VARCHAR(60) NOT NULL,
  CodEmitente INT NOT NULL
);

-- Tabelas.cs: Requisicao
CREATE TABLE IF NOT EXISTS ldp_Requisicao (
  NrRequisicao INT NOT NULL PRIMARY KEY,
  Narrativa VARCHAR(1990) NOT NULL
);

-- issue 3

-- issue 4

-- issue 5

-- issue 6

-- issue 7

-- issue 8

