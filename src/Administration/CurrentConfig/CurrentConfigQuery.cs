/*
 * Defines a parameterless query whose handler answers with the current configuration.
 */
using GallaTor.Application.Messaging.Abstractions;
using GallaTor.Domain.Administration.DTOs;

namespace GallaTor.Administration.CurrentConfig;

public sealed record CurrentConfigQuery() : IAppQuery<CurrentConfigResponse>;
