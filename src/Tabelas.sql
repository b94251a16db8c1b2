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
-- LdItemNaoTravaMeta.cs: LdItemNaoTravaMeta
CREATE TABLE IF NOT EXISTS ldp_ld_item_nao_trava_meta (
  ItCodigo VARCHAR(16) NOT NULL,
  DtValidade DATE NOT NULL,
  PRIMARY KEY (ItCodigo, DtValidade)
);

-- LdItemPrioritario.cs: LdItemPrioritario
CREATE TABLE IF NOT EXISTS ldp_ld_item_prioritario (
  ItCodigo VARCHAR(6) NOT NULL,
  Ano INT NOT NULL,
  Mes INT NOT NULL,
  CodRmv INT NOT NULL,
  PRIMARY KEY (ItCodigo, Ano, Mes, CodRmv)
);

-- LdLinha.cs: LdLinha
CREATE TABLE IF NOT EXISTS ldp_ld_linha (
  CodLinha INT NOT NULL,
  CodGrLinha INT NOT NULL,
  CodCatLinha INT NOT NULL,
  Descricao VARCHAR(60) NOT NULL,
  Ativo VARCHAR(5) NOT NULL,
  PRIMARY KEY (CodLinha, CodGrLinha, CodCatLinha)
);

-- LdPerfilVeiculo.cs: LdPerfilVeiculo
CREATE TABLE IF NOT EXISTS ldp_ld_perfil_veiculo (
  codPerfilVeiculo INT NOT NULL PRIMARY KEY,
  capacidade DECIMAL(19,4) NOT NULL,
  cubagem DECIMAL(19,4) NOT NULL,
  descricao VARCHAR(30) NOT NULL
);

-- LdSeqEmb.cs: LdSeqEmb
CREATE TABLE IF NOT EXISTS ldp_ld_seq_emb (
  NrEmbarque INT NOT NULL,
  Sequencia INT NOT NULL,
  CodEstabel VARCHAR(3) NOT NULL,
  Serie VARCHAR(5) NOT NULL,
  NrNotaFis VARCHAR(16) NOT NULL,
  NrPedCli VARCHAR(10) NOT NULL,
  NomeAbrev VARCHAR(12) NOT NULL,
  VlrFreteKG DECIMAL(19,4) NOT NULL,
  PRIMARY KEY (NrEmbarque, Sequencia, CodEstabel, Serie, NrNotaFis, NrPedCli, NomeAbrev)
);

-- LdSupervisor.cs: LdSupervisor
CREATE TABLE IF NOT EXISTS ldp_ld_supervisor (
  CodSupervisor INT NOT NULL PRIMARY KEY,
  CodGerente INT NOT NULL,
  NomeSupervisor VARCHAR(60) NOT NULL,
  EmailSupervisor VARCHAR(60) NOT NULL,
  UserAd VARCHAR(60) NOT NULL
);

-- LdTribLoja.cs: LdTribLoja
CREATE TABLE IF NOT EXISTS ldp_ld_trib_loja (
  CodSitTrib INT NOT NULL PRIMARY KEY,
  TipoTrib VARCHAR(10) NOT NULL,
  DescSitTrib VARCHAR(60) NOT NULL,
  PercSitTrib INT NOT NULL
);

-- LdVeiculo.cs: LdVeiculo
CREATE TABLE IF NOT EXISTS ldp_ld_veiculo (
  placa VARCHAR(7) NOT NULL PRIMARY KEY,
  codPerfilVeiculo INT NOT NULL,
  codTransp INT NOT NULL
);

-- Localizacao.cs: Localizacao
CREATE TABLE IF NOT EXISTS ldp_Localizacao (
  CodLocaliz VARCHAR(10) NOT NULL,
  CodDepos VARCHAR(3) NOT NULL,
  CodEstabel VARCHAR(3) NOT NULL,
  Descricao VARCHAR(30) NOT NULL,
  PRIMARY KEY (CodLocaliz, CodDepos, CodEstabel)
);

-- MargemContribuicao.cs: MargemContribuicao
CREATE TABLE IF NOT EXISTS ldp_margem_contribuicao_temp (
  CodEstabel VARCHAR(3) NOT NULL,
  NrNotaFis VARCHAR(16) NOT NULL,
  Serie VARCHAR(8) NOT NULL,
  NrSeqFat INT NOT NULL,
  Sequencia INT NOT NULL,
  ItCodigo VARCHAR(16) NOT NULL,
  NatOperacao VARCHAR(16) NOT NULL,
  RecLiquida DECIMAL(19,4) NOT NULL,
  Cpv DECIMAL(19,4) NOT NULL,
  Bonific DECIMAL(19,4) NOT NULL,
  Promotores DECIMAL(19,4) NOT NULL,
  Frete DECIMAL(19,4) NOT NULL,
  Logistica DECIMAL(19,4) NOT NULL,
  Comissao DECIMAL(19,4) NOT NULL,
  Royalt DECIMAL(19,4) NOT NULL,
  Df DECIMAL(19,4) NOT NULL,
  CodEmitente INT NOT NULL,
  CodCanal INT NOT NULL,
  CodRegiao INT NOT NULL,
  CodArea INT NOT NULL,
  CodSubCanal INT NOT NULL,
  CodSetor INT NOT NULL,
  DtEmisNota DATE NOT NULL,
  PRIMARY KEY (CodEstabel, NrNotaFis, Serie, NrSeqFat, ItCodigo, NatOperacao, Sequencia)
);

-- MovAp.cs: MovAp
CREATE TABLE IF NOT EXISTS ldp_mov_ap (
  NumIdMovAp INT NOT NULL PRIMARY KEY,
  CodEstabel VARCHAR(3) NOT NULL,
  CodEsp VARCHAR(2) NOT NULL,
  Serie VARCHAR(5) NOT NULL,
  NrDocto VARCHAR(16) NOT NULL,
  Parcela VARCHAR(2) NOT NULL,
  CodFornec INT NOT NULL,
  CtConta VARCHAR(8) NOT NULL,
  ScConta VARCHAR(8) NOT NULL,
  EpCodigo INT NOT NULL,
  Transacao INT NOT NULL,
  ValorMov DECIMAL(19,4) NOT NULL,
  DtTransacao DATE NOT NULL,
  Contabilizou VARCHAR(1) NOT NULL
);

-- issue 7

-- issue 8

